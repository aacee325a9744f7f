/*
 * Models every object of a grid-based bomb game as one AnimatedSprite: the player, monsters,
 * boxes, bombs, blast pieces, pickups, hatches and gas. Its spriteType picks its behaviour. The
 * owner calls Update each frame, which runs per-type millisecond frame counters and state
 * machines; for moving types it first calls Update_Engine, which drives the Farseer body toward a
 * target cell chosen by StartMove, MonsterNewPos or BombNewPos through CanMove. Collision events
 * act as triggers that change shared GamePredefinitions values, other sprites and grid cells.
 * Sprites only set DeleteCurrent for the owner to remove them, and they ask the owner through
 * IBomber to spawn objects or detonate bombs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics.Contacts;
using System.Windows;
using Bomberman_vs.Zombies.GameEngine;
using ScoreLoopFramework;
using static Bomberman_vs.Zombies.GameEngine.BomberGameScreen;
using SoundSwitcherClass;


    namespace Bomberman_vs.Zombies.GameEngine 
    {
        /// <summary>
        /// One class serves every object kind, and each method decides what to do by switching on
        /// spriteType; coffin monsters even change type at run time. The collision handlers cast
        /// the other body's UserData to AnimatedSprite without checking. Every body that can touch
        /// one of these sprites therefore has to carry an AnimatedSprite there, as the constructor
        /// arranges for its own body.
        /// </summary>
        public class AnimatedSprite
        {

            /// <summary>
            /// For access from other elements
            /// </summary>
            AnimatedSprite BomberSprite;
            /// <summary>
            /// Owner callback used to spawn monsters, bonuses and hatches, to detonate bombs and to
            /// draw hints. The constructor already calls getBomberSprite on it, so the owner has to
            /// be able to answer that before the first sprite is built.
            /// </summary>
            IBomber iBomber; 

            /// <summary>
            /// Frames for this sprite, indexed by currentFrame and by currentFrameAdditional. Each
            /// type relies on a fixed layout. The player walks in 0–15, dies in 32–40 and shows its
            /// shield overlay in 41–44. Zombies walk in 0–15, use 16–31 for coffin walking, 32–47
            /// to die and 48–54 for the coffin overlay. The list must reach every index its type
            /// uses.
            /// </summary>
            private List<Texture2D> Textures;

            /// <summary>
            /// Index of a second frame drawn over the main one; -1 means none, and
            /// TextureAdditional then returns null. Boxes use 8–34 to show their content, the
            /// shielded player 41–44, coffin zombies 48–54 and gas 2–16.
            /// </summary>
            public int currentFrameAdditional = -1; //Текущая подгружаемая текстура (доп)
            /// <summary>
            /// Pivot for drawing the main frame. The shorter constructor puts it at the centre of
            /// the first texture, and OriginAddiotional derives the overlay pivot from it.
            /// </summary>
            public Vector2 Origin { get; private set; } //Стартовая точка для прорисовки
            /// <summary>
            /// Farseer body that carries position and velocity. old_position and new_position are
            /// kept in the same simulation units, so movement code compares them with Body.Position
            /// directly.
            /// </summary>
            public Body Body { get; private set; } //Тело

            /// <summary>
            /// The setter is private, yet Update rewrites this value. When a coffin zombie's coffin
            /// breaks, it becomes the plain kind, which moves it into a different branch of every
            /// switch in the class.
            /// </summary>
            public SpriteType spriteType { get; private set; } //Тип текущего объекта
            /// <summary>
            /// Shared by animation and movement. Monsters and bombs move only while Live, and Death
            /// and Blow play one-shot frame runs. Body_OnCollision sets this state on other sprites
            /// when a blast reaches them, and Born on a tablet starts its countdown.
            /// </summary>
            public ObjectState objectState { get; set; } //Состояние объекта
            /// <summary>
            /// Direction of travel. Stop makes the player show frame 1, and it makes Monster_Move
            /// and Bomb_Move zero the velocity. Up means increasing grid Y but decreasing physics
            /// Y, since movement code gives Up a velocity of -speed.
            /// </summary>
            public Direction direction { get; set; } //Текущее направление
            
            /// <summary>
            /// Index into Textures for the main frame, starting at 0. For Bomb_Blow sprites it also
            /// acts as a clock: Body_OnCollision lets a blast piece kill the player or set off
            /// another bomb only while this is still below 7.
            /// </summary>
            private int currentFrame; //Текущий кадр

            /// <summary>
            /// Every 60 milliseconds - frame change
            /// </summary>
            private float timeForFrame = 60.0f;
            /// <summary>
            /// Milliseconds since the last frame step. When the sum exceeds timeForFrame it is
            /// reset to 0 rather than reduced, so the leftover is dropped. With 60 ms frames and 16
            /// ms updates the sum goes 16, 32, 48, 64, so the frame steps every fourth update,
            /// about every 64 ms instead of 60.
            /// </summary>
            private float timeForFrameElapsed;
            /// <summary>
            /// Body ids of blasts or bombs this sprite has already reacted to. A blast piece skips
            /// any sprite whose list holds its id, and a bomb turns a monster back only when its
            /// own id is absent. For a Bomb_Blow sprite the first entry is read when its animation
            /// ends, so such a sprite needs at least one entry by then.
            /// </summary>
            public List<int> collisionBodyID = new List<int>();
            
            /// <summary>
            /// Read by Update_Engine when the player reaches the target of a step. True keeps the
            /// velocity and the direction, and false zeroes the velocity and sets Stop. Either way
            /// GridPosition is committed and the body is snapped onto the target.
            /// </summary>
            public bool passingBomberPosition { get; set; }

            /// <summary>
            /// Needed, for bonus state
            /// </summary>
            private int timer = 0;

            /// <summary>
            /// Not read anywhere.
            /// </summary>
            private bool bomba_not_first_collision = false;
            /// <summary>
            /// Set when a monster touches this bomb. While it is set, the bomb halts on reaching
            /// its target cell instead of sliding on through BombNewPos. The Stop branch of
            /// Bomb_Move then snaps the bomb, updates the two grid cells and clears the flag.
            /// </summary>
            private bool bomba_move_only_to_next_cell = false;

            //Bomber & monster move
            public Vector2 old_position = new Vector2();
            /// <summary>
            /// Target of the current step in simulation units, taken from the target cell's
            /// Position through ConvertUnits.ToSimUnits. Movement code compares Body.Position with
            /// it along the axis of travel to tell whether the step is finished.
            /// </summary>
            public Vector2 new_position = new Vector2();

            /// <summary>
            /// Grid index of the cell the current step started from. Reversing direction swaps it
            /// with new_grid_position. Bomb movement marks this cell None when the bomb has left
            /// it.
            /// </summary>
            public Vector2 old_grid_position = new Vector2();
            /// <summary>
            /// Grid index of the step's target. GridPosition only takes this value when the step
            /// completes, so during a step GridPosition still names the starting cell.
            /// TargetGridPosition exposes this field.
            /// </summary>
            public Vector2 new_grid_position = new Vector2();
            
            /// <summary>
            /// Indicates whether it is remote or not
            /// </summary>
            public bool DeleteCurrent { get; set; }

            /// <summary>
            /// Current cell position
            /// </summary>
            public Vector2 GridPosition { get; set; }

            /// <summary>
            /// Random measurements
            /// </summary>
            private Random r = new Random();

            /// <summary>
            /// Type of thing under the box
            /// </summary>
            public BoxInsideType boxInsideType { get; set; }

            /// <summary>
            /// Stores its parts, picks the start state and frame duration for each type, and hooks
            /// the body's collision and separation events. Types with no case keep the defaults: 60
            /// ms per frame and the enum's default objectState. Tile and Bat have empty cases and
            /// get the same defaults.
            /// </summary>
            public AnimatedSprite(SpriteType spriteType, List<Texture2D> textures, Vector2 origin, Body body, IBomber _iBomber)
            {
                this.Textures = textures;
                this.Origin = origin;
                this.Body = body;
                this.spriteType = spriteType;
                iBomber = _iBomber;

                 // Captured once, here. MonsterNewPos later reads this reference's GridPosition
                 // and objectState to decide whether a monster steps toward the player, so
                 // monsters follow whichever sprite the owner returned at construction time.
                 BomberSprite = iBomber.getBomberSprite();

                switch (spriteType)
                {

                    // Boxes start Live, and Update then only shows their content overlay until a
                    // blast switches them to Blow.
                    case SpriteType.Box:
                        this.objectState = ObjectState.Live;                      
                        break;
                    // objectState is left at its default here. Bomb_Move moves a bomb only while
                    // it is Live, so a bomb slides only after its state has been set to Live.
                    case SpriteType.Bomb:
                        timeForFrame = 60.0f;
                        
                        break;
                    // The player starts Live and standing, with 80 ms frames, so a four-frame walk
                    // cycle takes a little over 320 ms.
                    case SpriteType.Bomber:
                        this.objectState = ObjectState.Live;
                        this.direction = Direction.Stop;
                        timeForFrame = 80.0f;

                        new_grid_position = GridPosition;
                        break;
                    // Blast pieces step every 30 ms. With 16 ms updates each step waits two
                    // updates (32 ms), and a piece needs twelve steps to reach frame 11 and remove
                    // itself, so it lasts about 384 ms. Only the first seven of those steps can
                    // kill.
                    case SpriteType.Bomb_Blow:
                        timeForFrame = 30.0f;
                        break;                  
                    // A tablet counts 180 ms per frame. Once it is set to Born, its nine steps to
                    // frame 8 plus the spawning step take close to 2 s with 16 ms updates, since
                    // each step then waits 192 ms.
                    case SpriteType.Skull_Tablet:
                        timeForFrame = 180.0f; 
                        break;
                    case SpriteType.Tile:
                        break;
                    case SpriteType.Bat:                    
                        break;
                }

                //Присоединение функции для определения столкновений с элеменатми
                this.Body.OnCollision += Body_OnCollision;
                // Only bombs use separation: a monster that leaves a bomb is forgotten, so a later
                // contact turns it back again.
                this.Body.OnSeparation += Body_OnSeparation;
                // Every handler finds the other sprite through the other body's UserData, so this
                // link is what makes two sprites known to each other in collisions.
                this.Body.UserData = this;
            }

             /// <summary>
             /// Идет движения зомби и разъединяется от бомбы. Удаляет бомба с его id списка коллизий, чтоб зомби взрывался. 
             /// </summary>
             /// <param name="fixtureA"></param>
             /// <param name="fixtureB"></param>
            void Body_OnSeparation(Fixture fixtureA, Fixture fixtureB)
            {
                // Only bombs react. Bats are not in the list, which matches the bomb branch of
                // Body_OnCollision, which never records a bomb id on a bat.
                if (spriteType == SpriteType.Bomb)
                {
                    AnimatedSprite _sprite = (AnimatedSprite)fixtureB.Body.UserData;

                    if (_sprite.spriteType == SpriteType.Zombie_Blue ||
                        _sprite.spriteType == SpriteType.Zombie_Blue_Grob ||
                        _sprite.spriteType == SpriteType.Zombie_Green ||
                        _sprite.spriteType == SpriteType.Zombie_Green_Grob ||
                        _sprite.spriteType == SpriteType.Zombie_Violet ||
                        _sprite.spriteType == SpriteType.Zombie_Violet_Grob ||
                        _sprite.spriteType == SpriteType.Skull)
                    {
                        // Compares the monster's recorded ids with this bomb's BodyId and removes
                        // the matches. Blast ids recorded in the same list are left in place.
                        for (int i = 0; i < _sprite.collisionBodyID.Count; i++)
                        {
                            if (_sprite.collisionBodyID[i] == this.Body.BodyId)
                            {
                                _sprite.collisionBodyID.RemoveAt(i);
                            }
                        }
                    }
                }

            }

            /// <summary>
            /// Вычисляет коллизии
            /// </summary>
            /// <param name="fixtureA"></param>
            /// <param name="fixtureB"></param>
            /// <param name="contact"></param>
            /// <returns></returns>
            private bool Body_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
            {

                // Runs for the sprite whose body raised the event and treats fixtureB's body as
                // the other party. Each block below tests this sprite's own type, so one contact
                // between two sprites is handled by both sprites' handlers, each doing its own
                // half.
                if (this.spriteType == SpriteType.Bomber) // Если это бомбер
                {

                    // The other sprite comes from UserData through an unchecked cast. A body
                    // without an AnimatedSprite there makes the cast throw.
                    AnimatedSprite _sprite = (AnimatedSprite)fixtureB.Body.UserData;

                    // Only a Live player dies when a monster touches it. In GodMode the touch is
                    // ignored, and in Death nothing in this block applies.
                    if (objectState == ObjectState.Live)
                    {
                        if (_sprite.spriteType == SpriteType.Zombie_Violet ||
                            _sprite.spriteType == SpriteType.Zombie_Violet_Grob ||
                            _sprite.spriteType == SpriteType.Zombie_Green ||
                            _sprite.spriteType == SpriteType.Zombie_Green_Grob ||
                            _sprite.spriteType == SpriteType.Zombie_Blue ||
                            _sprite.spriteType == SpriteType.Zombie_Blue_Grob ||
                            _sprite.spriteType == SpriteType.Skull ||
                            _sprite.spriteType == SpriteType.Bat)
                        {
                            GamePredefinitions.KillBomber();
                            SoundSwitcher.playSound("Bomber_death_monster", true);
                        }
                    }
                    // Pickups work both while Live and while shielded. Each one plays the same
                    // effect, flags itself with DeleteCurrent for the owner to remove, and adds
                    // ScoresChanges.Bonus. Antibonuses add the same score.
                    if (objectState == ObjectState.Live || objectState == ObjectState.GodMode)
                    {
                        if (_sprite.spriteType == SpriteType.Speed_Bonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            // Speed grows in fixed steps of a tenth of the base, and only while it
                            // is below twice the base. With a base of 10 it goes 10, 11, … 20 and
                            // then stays. The step is taken from the base, not from the current
                            // speed, so it does not compound.
                            if (GamePredefinitions.BomberSpeedCurrent < GamePredefinitions.BomberSpeedBase * 2)
                            {
                                GamePredefinitions.BomberSpeedCurrent += GamePredefinitions.BomberSpeedBase * 10 / 100;
                            }
                            _sprite.DeleteCurrent = true;

                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Speed_AntibonusBonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            // Mirror of the speed bonus, with a floor of half the base. From 10 it
                            // drops 10, 9, … 5, and since 5 is not above 5 it stops there.
                            if (GamePredefinitions.BomberSpeedCurrent > GamePredefinitions.BomberSpeedBase / 2)
                            {
                                GamePredefinitions.BomberSpeedCurrent -= GamePredefinitions.BomberSpeedBase * 10 / 100;
                            }
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Power_Bonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            // Blast radius rises by one per pickup up to 10. The matching
                            // antibonus below lowers it by one but never under 1.
                            if (GamePredefinitions.Bomb_Blow_Radius < 10)
                            {
                                GamePredefinitions.Bomb_Blow_Radius++;
                            }
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Power_AntibonusBonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            if (GamePredefinitions.Bomb_Blow_Radius > 1)
                            {
                                GamePredefinitions.Bomb_Blow_Radius--;
                            }
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        // Both control pickups set the mode outright instead of counting, so
                        // picking the same one twice changes nothing.
                        if (_sprite.spriteType == SpriteType.Control_Bonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            // With Bomb_With_Button true, the fuse in the Bomb branch of Update
                            // stops counting, because that switch only has a false case. Bombs
                            // then wait to be set off by BlowUpTheBomb, for example through a
                            // nearby blast.
                            GamePredefinitions.Bomb_With_Button = true;
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Control_Antibonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            GamePredefinitions.Bomb_With_Button = false;
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Life_Bonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            // Lives rise by one up to 99. The antibonus below lowers them but
                            // never under 1, so it cannot use up the last life.
                            if (GamePredefinitions.BomberLives < 99)
                            {
                                GamePredefinitions.BomberLives++;
                            }
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Life_AntibonusBonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            if (GamePredefinitions.BomberLives > 1)
                            {
                                GamePredefinitions.BomberLives--;
                            }
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Kick_Bonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            // Bomb_Push is read by CanMove when the player walks into a Bomb cell.
                            // With it set, the step is allowed if the cell beyond the bomb is
                            // passable.
                            GamePredefinitions.Bomb_Push = true;
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Kick_AntibonusBonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            GamePredefinitions.Bomb_Push = false;
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Shield_Bonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            // The shield goes through the screen's static BomberSprite, not
                            // through this instance. Its timer is reset so that the 8000 ms
                            // GodMode period in Update starts over; the private field is reachable
                            // because private access is per class.
                            BomberGameScreen.BomberSprite.objectState = ObjectState.GodMode;
                            BomberGameScreen.BomberSprite.timer = 0;
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Shield_AntibonusBonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            // The shield antibonus ends GodMode at once and hides the shield
                            // overlay, which the GodMode branch of Update draws with frames 41–44.
                            BomberGameScreen.BomberSprite.objectState = ObjectState.Live;
                            BomberGameScreen.BomberSprite.currentFrameAdditional = -1;
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Bomb_Bonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            // The bomb limit rises without a cap. Its antibonus lowers it but
                            // keeps at least 1.
                            GamePredefinitions.Bomb_Max_Count++;
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Bomb_AntibonusBonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            if (GamePredefinitions.Bomb_Max_Count > 1)
                            {
                                GamePredefinitions.Bomb_Max_Count--;
                            }
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Key_Bonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            // The key opens the exit. Hatch_Opened makes hatch sprites show frame
                            // 1 in Update and lets touching a hatch win the level, and the exit
                            // hint is drawn the same way as when the last monster dies.
                            GamePredefinitions.Hatch_Opened = true;
                            iBomber.DrawBonusHint(BoxInsideType.Exit);
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }
                        if (_sprite.spriteType == SpriteType.Search_Bonus)
                        {
                            SoundSwitcher.playEffect("Bomber_bonus");
                            // With TransparentBoxes set, every Live box picks an overlay frame for
                            // its content on its next Update.
                            GamePredefinitions.TransparentBoxes = true;
                            _sprite.DeleteCurrent = true;
                            GamePredefinitions.Scores += ScoresChanges.Bonus;
                        }

                        // Touching a closed hatch does nothing. An opened one plays the completion
                        // sound, sets Game_Win and sends the score, with zeros for the other two
                        // arguments.
                        if (_sprite.spriteType == SpriteType.Hatch)
                        {
                            if (GamePredefinitions.Hatch_Opened)
                            {
                                SoundSwitcher.playSound("LevelComplete", true);
                                Consts.GameState = GameState.Game_Win;
                               
                                SLFramework.SendScore(GamePredefinitions.Scores, 0, 0);
                            }
                        }

                    }
                }


                // Blast piece. It affects each other sprite at most once: the loop below looks for
                // this piece's BodyId in the other sprite's list, and if the id is there, none of
                // the effects that follow are applied.
                if (this.spriteType == SpriteType.Bomb_Blow)
                {
                    AnimatedSprite _sprite = (AnimatedSprite)fixtureB.Body.UserData;

                    bool currentBlowID = true;

                    for (int i = 0; i < _sprite.collisionBodyID.Count; i++)
                    {
                        if (_sprite.collisionBodyID[i] == this.Body.BodyId)
                        {
                            currentBlowID = false;
                        }
                    }

                    if (currentBlowID) // не сталкивался с текущим взрывом
                    {
                        
                        // A Live player dies only during the first seven frames of a blast piece
                        // (currentFrame 0–6). Once the flame has reached frame 7 it is harmless,
                        // and a shielded player in GodMode is never hurt.
                        if (_sprite.spriteType == SpriteType.Bomber && _sprite.objectState == ObjectState.Live)
                        {
                            if (currentFrame < 7)
                            {
                                GamePredefinitions.KillBomber();
                                SoundSwitcher.playSound("Bomber_death_bomb", true);
                            }
                           
                        }
                        // Plain monsters die at once: Death starts their death frames in Update.
                        // Recording this piece's id stops further contacts with the same piece
                        // from handling them again.
                        if (_sprite.spriteType == SpriteType.Zombie_Blue ||
                            _sprite.spriteType == SpriteType.Zombie_Green ||
                            _sprite.spriteType == SpriteType.Zombie_Violet ||                           
                            _sprite.spriteType == SpriteType.Skull ||
                            _sprite.spriteType == SpriteType.Bat)
                        {
                            _sprite.objectState = ObjectState.Death;
                            _sprite.collisionBodyID.Add(this.Body.BodyId);
                            // r.Next(0, 3) yields 0, 1 or 2, so each of the three death sounds has
                            // an equal chance.
                            int rand = r.Next(0, 3);
                            switch (rand)
                            {
                                case 0:
                                    SoundSwitcher.playSound("Zombie_death_1", true);
                                    break;
                                case 1:
                                    SoundSwitcher.playSound("Zombie_death_2", true);
                                    break;
                                case 2:
                                    SoundSwitcher.playSound("Zombie_death_3", true);
                                    break;

                            }
                        }

                        // Coffin monsters and boxes take the Blow state instead. A coffin monster
                        // then plays its breaking overlay and turns into the plain kind. This
                        // piece's id is already in its list, so the same piece cannot kill it
                        // right after the change.
                        if (_sprite.spriteType == SpriteType.Zombie_Blue_Grob ||
                            _sprite.spriteType == SpriteType.Zombie_Green_Grob ||
                            _sprite.spriteType == SpriteType.Zombie_Violet_Grob ||
                            _sprite.spriteType == SpriteType.Box
                            )
                        {

                            _sprite.objectState = ObjectState.Blow;
                            _sprite.collisionBodyID.Add(this.Body.BodyId);
                            if (_sprite.spriteType == SpriteType.Box)
                            {
                                // A box hit by a blast asks the owner to draw a hint for what it
                                // holds.
                                iBomber.DrawBonusHint(_sprite.boxInsideType);
                            }

                            if (_sprite.spriteType != SpriteType.Box)
                            {
                                // Next(0, 2) gives 0 or 1. Boxes skip this block, so only coffins
                                // play a breaking sound.
                                int rand = r.Next(0, 2);
                                switch (rand)
                                {
                                    case 0:
                                    SoundSwitcher.playSound("Zombie_coffin_1", true);
                                    break;
                                    case 1:
                                    SoundSwitcher.playSound("Zombie_coffin_2", true);
                                    break;
                                }
                            }
                        }

                        // A tablet hit by a blast starts its Born countdown in Update, which ends
                        // by sending skulls into the free neighbouring cells. No id is recorded
                        // for it here.
                        if (_sprite.spriteType == SpriteType.Skull_Tablet)
                        {
                            _sprite.objectState = ObjectState.Born;

                        }

                        // Chain reaction. A bomb that is not yet flagged for removal, and that is
                        // not in this piece's own cell, is detonated through the owner. The
                        // DeleteCurrent test keeps a second piece from triggering the same bomb.
                        if (_sprite.spriteType == SpriteType.Bomb && !_sprite.DeleteCurrent && _sprite.GridPosition != this.GridPosition)
                        {
                            bool currentBlow = true;
                            // As with the player, only frames 0–6 of a blast piece can set off
                            // another bomb.
                            if (currentFrame > 6)
                            {
                                currentBlow = false;
                            }

                            if (currentBlow)
                            {                               
                                // The id passed on is this blast piece's BodyId. The bomb is
                                // flagged straight after, so later contacts skip it through the
                                // DeleteCurrent test above.
                                iBomber.BlowUpTheBomb(_sprite.GridPosition, this.Body.BodyId);
                                _sprite.DeleteCurrent = true;
                            }
                            
                        }

                        // Bonuses lying in the open are destroyed by any blast piece that reaches
                        // them, with no sound and no score.
                        if (_sprite.spriteType == SpriteType.Bomb_Bonus ||
                            _sprite.spriteType == SpriteType.Bomb_AntibonusBonus ||
                            _sprite.spriteType == SpriteType.Control_Bonus ||
                            _sprite.spriteType == SpriteType.Control_Antibonus ||
                            _sprite.spriteType == SpriteType.Kick_Bonus ||
                            _sprite.spriteType == SpriteType.Kick_AntibonusBonus ||
                            _sprite.spriteType == SpriteType.Life_Bonus ||
                            _sprite.spriteType == SpriteType.Life_AntibonusBonus ||
                            _sprite.spriteType == SpriteType.Power_Bonus ||
                            _sprite.spriteType == SpriteType.Power_AntibonusBonus ||
                            _sprite.spriteType == SpriteType.Shield_Bonus ||
                            _sprite.spriteType == SpriteType.Shield_AntibonusBonus ||
                            _sprite.spriteType == SpriteType.Speed_Bonus ||
                            _sprite.spriteType == SpriteType.Speed_AntibonusBonus ||
                            _sprite.spriteType == SpriteType.Key_Bonus ||
                            _sprite.spriteType == SpriteType.Search_Bonus
                            )
                        {
                            _sprite.DeleteCurrent = true;
                        }
                    }

                   

                    if (spriteType == SpriteType.Bomb_Bonus ||
                        spriteType == SpriteType.Bomb_AntibonusBonus ||
                        spriteType == SpriteType.Control_Bonus ||
                        spriteType == SpriteType.Control_Antibonus ||
                        spriteType == SpriteType.Kick_Bonus ||
                        spriteType == SpriteType.Kick_AntibonusBonus ||
                        spriteType == SpriteType.Life_Bonus ||
                        spriteType == SpriteType.Life_AntibonusBonus ||
                        spriteType == SpriteType.Power_Bonus ||
                        spriteType == SpriteType.Power_AntibonusBonus ||
                        spriteType == SpriteType.Shield_Bonus ||
                        spriteType == SpriteType.Shield_AntibonusBonus ||
                        spriteType == SpriteType.Speed_Bonus ||
                        spriteType == SpriteType.Speed_AntibonusBonus ||
                        spriteType == SpriteType.Key_Bonus ||
                        spriteType == SpriteType.Search_Bonus
                        )
                    {
                        if (
                            _sprite.spriteType == SpriteType.Zombie_Blue ||
                            _sprite.spriteType == SpriteType.Zombie_Blue_Grob ||
                            _sprite.spriteType == SpriteType.Zombie_Green ||
                            _sprite.spriteType == SpriteType.Zombie_Green_Grob ||
                            _sprite.spriteType == SpriteType.Zombie_Violet ||
                            _sprite.spriteType == SpriteType.Zombie_Violet_Grob ||
                            _sprite.spriteType == SpriteType.Bat ||
                            _sprite.spriteType == SpriteType.Skull
                            )
                        {
                            DeleteCurrent = true;
                           
                        }
                    }
                }

                // A monster touching a bomb is turned back once per contact. The bomb records its
                // own id in the monster's list and reverses the monster through StartMove, and
                // Body_OnSeparation removes the id when they part. The flag set at the end of this
                // block makes the bomb halt when its current step ends.
                if (spriteType == SpriteType.Bomb) //Если это бомба - отлавливать коллизии
                {
                    
                    AnimatedSprite _sprite = (AnimatedSprite)fixtureB.Body.UserData;

                    if (_sprite.spriteType == SpriteType.Zombie_Blue ||
                        _sprite.spriteType == SpriteType.Zombie_Blue_Grob ||
                        _sprite.spriteType == SpriteType.Zombie_Green ||
                        _sprite.spriteType == SpriteType.Zombie_Green_Grob ||
                        _sprite.spriteType == SpriteType.Zombie_Violet ||
                        _sprite.spriteType == SpriteType.Zombie_Violet_Grob ||
                        _sprite.spriteType == SpriteType.Skull)
                    {
                        // Turn back only when this bomb's id is not yet in the monster's list, so
                        // a contact that lasts several steps reverses the monster only once.
                        bool check_already_collision_bomb = true;
                        foreach (var elem in _sprite.collisionBodyID)
                        {
                            if (elem == this.Body.BodyId)
                            {
                                check_already_collision_bomb = false;
                            }
                        }

                        if (check_already_collision_bomb) // Такого объекта в списке коллизий нет - можно сдвинуть
                        {
                            _sprite.collisionBodyID.Add(this.Body.BodyId);  // Ес и коллизия остается текущей то не смещается
                            // For a moving monster, StartMove takes its reversing branch and swaps
                            // start and target. A zombie heading right from (3,5) to (4,5) gets
                            // target (3,5) and direction Left, and Monster_Move walks it back.
                            _sprite.StartMove(_sprite.reverse_direction());
                        }

                        //Зомби может двигаться только на одну клетку 

                        bomba_move_only_to_next_cell = true;
                    }
                }

                // Monsters consume pickups too. Any monster touching one removes it with the
                // pickup sound and no change to the score.
                if (this.spriteType == SpriteType.Control_Bonus ||
                this.spriteType == SpriteType.Control_Antibonus ||
                this.spriteType == SpriteType.Life_Bonus ||
                this.spriteType == SpriteType.Life_AntibonusBonus ||
                this.spriteType == SpriteType.Speed_Bonus ||
                this.spriteType == SpriteType.Speed_AntibonusBonus ||
                this.spriteType == SpriteType.Kick_Bonus ||
                this.spriteType == SpriteType.Kick_AntibonusBonus ||
                this.spriteType == SpriteType.Power_Bonus ||
                this.spriteType == SpriteType.Power_AntibonusBonus ||
                this.spriteType == SpriteType.Shield_Bonus ||
                this.spriteType == SpriteType.Shield_AntibonusBonus ||
                this.spriteType == SpriteType.Bomb_Bonus ||
                this.spriteType == SpriteType.Bomb_AntibonusBonus ||
                this.spriteType == SpriteType.Key_Bonus ||
                this.spriteType == SpriteType.Search_Bonus)
                {
                    AnimatedSprite _sprite = (AnimatedSprite)fixtureB.Body.UserData;

                    if (_sprite.spriteType == SpriteType.Zombie_Violet ||
                        _sprite.spriteType == SpriteType.Zombie_Violet_Grob ||
                        _sprite.spriteType == SpriteType.Zombie_Green ||
                        _sprite.spriteType == SpriteType.Zombie_Green_Grob ||
                        _sprite.spriteType == SpriteType.Zombie_Blue ||
                        _sprite.spriteType == SpriteType.Zombie_Blue_Grob ||
                        _sprite.spriteType == SpriteType.Skull ||
                        _sprite.spriteType == SpriteType.Bat)
                    {

                        this.DeleteCurrent = true;
                        SoundSwitcher.playEffect("Bomber_bonus");
                    }
                }
                // Returning false tells Farseer to ignore the contact, so bodies never push each
                // other physically. Every effect is applied by the code above, and all movement
                // stays on the grid.
                return false;
            }
            /// <summary>
            /// Convenience constructor that centres the pivot on the first frame. A 64×48 texture
            /// gives (32, 24). The list must not be empty.
            /// </summary>
            public AnimatedSprite(SpriteType spriteType, List<Texture2D> textures, Body body, IBomber _iBomber)
                : this(spriteType, textures, new Vector2(textures[0].Width / 2f, textures[0].Height / 2f), body, _iBomber)
            {
            }


            public Vector2 physicTextureSize { get; set; }
            
            /// <summary>
            /// Перед передачей всегда подается - если это текущий (только тогда нужен gameTime), если не текущий выросто не вызывай этот метод
            /// Для необходимых объектов изменяются счетчики
            /// </summary>
            /// <param name="gameTime"></param>
            public void Update(GameTime gameTime)
            {
                // Types with no case here keep their frame. Most animated branches share one loop:
                // outside the run's range the frame jumps to the run's first index, below the last
                // index it advances, and at the last index it wraps. Turning Up from standing
                // frame 1 goes 1→4→5 on the first step, so the run shows 5, 6, 7, 4, 5 and so on.
                switch (spriteType)
                {
                    // Generic sprites cycle through all of their frames.
                    case SpriteType.None:
                        StandartFrameCounter(gameTime);
                        break;
                    case SpriteType.Box:
                        //Это статичный объект - только animation
                        switch (this.objectState)
                        {
                            case ObjectState.Live:
                                // With TransparentBoxes, a Live box shows its content as an
                                // overlay. Bonuses map to 8–23, monsters to 24–31, the tablet to
                                // 32, gas to 33 and the exit to 34. An empty box, or the flag
                                // being off, gives -1 and no overlay.
                                if (GamePredefinitions.TransparentBoxes)
                                {
                                    switch (this.boxInsideType)
                                    {
                                        case BoxInsideType.Shield_Bonus:
                                            this.currentFrameAdditional = 8; // Щит бонус
                                            break;
                                        case BoxInsideType.Shield_AntibonusBonus:
                                            this.currentFrameAdditional = 9; // Щит антибонус
                                            break;
                                        case BoxInsideType.Bomb_Bonus:
                                            this.currentFrameAdditional = 10;
                                            break;
                                        case BoxInsideType.Bomb_AntibonusBonus:
                                            this.currentFrameAdditional = 11;
                                            break;
                                        case BoxInsideType.Control_Bonus:
                                            this.currentFrameAdditional = 12;
                                            break;
                                        case BoxInsideType.Control_Antibonus:
                                            this.currentFrameAdditional = 13;
                                            break;
                                        case BoxInsideType.Kick_Bonus:
                                            this.currentFrameAdditional = 14;
                                            break;
                                        case BoxInsideType.Kick_AntibonusBonus:
                                            this.currentFrameAdditional = 15;
                                            break;
                                        case BoxInsideType.Life_Bonus:
                                            this.currentFrameAdditional = 16;
                                            break;
                                        case BoxInsideType.Life_AntibonusBonus:
                                            this.currentFrameAdditional = 17;
                                            break;
                                        case BoxInsideType.Power_Bonus:
                                            this.currentFrameAdditional = 18;
                                            break;
                                        case BoxInsideType.Power_AntibonusBonus:
                                            this.currentFrameAdditional = 19;
                                            break;
                                        case BoxInsideType.Speed_Bonus:
                                            this.currentFrameAdditional = 20;
                                            break;
                                        case BoxInsideType.Speed_AntibonusBonus:
                                            this.currentFrameAdditional = 21;
                                            break;
                                        case BoxInsideType.Search_Bonus:
                                            this.currentFrameAdditional = 22;
                                            break;
                                        case BoxInsideType.Key_Bonus:
                                            this.currentFrameAdditional = 23;
                                            break;
                                        case BoxInsideType.Zombie_Green:
                                            this.currentFrameAdditional = 24;
                                            break;
                                        case BoxInsideType.Zombie_Green_Grob:
                                            this.currentFrameAdditional = 25;
                                            break;
                                        case BoxInsideType.Zombie_Blue:
                                            this.currentFrameAdditional = 26;
                                            break;
                                        case BoxInsideType.Zombie_Blue_Grob:
                                            this.currentFrameAdditional = 27;
                                            break;
                                        case BoxInsideType.Zombie_Violet:
                                            this.currentFrameAdditional = 28;
                                            break;
                                        case BoxInsideType.Zombie_Violet_Grob:
                                            this.currentFrameAdditional = 29;
                                            break;
                                        case BoxInsideType.Bat:
                                            this.currentFrameAdditional = 30;
                                            break;
                                        case BoxInsideType.Skull:
                                            this.currentFrameAdditional = 31;
                                            break;
                                        case BoxInsideType.Skull_Tablet:
                                            this.currentFrameAdditional = 32;
                                            break;
                                        case BoxInsideType.Gas:
                                            this.currentFrameAdditional = 33;
                                            break;
                                        case BoxInsideType.Exit:
                                            this.currentFrameAdditional = 34;
                                            break;
                                        case BoxInsideType.None:
                                            this.currentFrameAdditional = -1;
                                            break;
                                    }
                                }
                                else
                                {
                                    this.currentFrameAdditional = -1;
                                }
                                break;
                            // Breaking box. The overlay is dropped and frames 1 to 7 play. The
                            // step after frame 7 removes the box, marks its cell None, adds
                            // ScoresChanges.Box and spawns what the box held.
                            case ObjectState.Blow:
                                this.currentFrameAdditional = -1;
                                // A box counts time only while breaking; a Live box does not
                                // animate.
                                timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                                if (timeForFrameElapsed > timeForFrame)
                                {
                                    timeForFrameElapsed = 0;
                                    // Frames 0–6 advance by one, so frame 7 is the last one shown;
                                    // the next step takes the else branch.
                                    if (currentFrame >= 0 && currentFrame <= 6)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        this.DeleteCurrent = true;
                                        Grid.GridStruct block = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y);
                                        block.CellType = Grid.CellType.None;
                                        GamePredefinitions.Scores += ScoresChanges.Box;

                                        // Each spawn receives this box's collisionBodyID, which
                                        // holds the id of the blast piece that broke it. If the
                                        // new sprite keeps those ids, the once-per-piece check in
                                        // Body_OnCollision stops that piece from destroying what
                                        // it has just uncovered.
                                        switch (boxInsideType)
                                        {
                                            case BoxInsideType.Shield_Bonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Shield_Bonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Shield_AntibonusBonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Shield_AntibonusBonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Bomb_Bonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Bomb_Bonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Bomb_AntibonusBonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Bomb_AntibonusBonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Control_Bonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Control_Bonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Control_Antibonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Control_Antibonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Kick_Bonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Kick_Bonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Kick_AntibonusBonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Kick_AntibonusBonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Life_Bonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Life_Bonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Life_AntibonusBonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Life_AntibonusBonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Power_Bonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Power_Bonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Power_AntibonusBonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Power_AntibonusBonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Speed_Bonus:                                       
                                            iBomber.CreateBonus(this.GridPosition, SpriteType.Speed_Bonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Speed_AntibonusBonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Speed_AntibonusBonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Search_Bonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Search_Bonus, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Key_Bonus:
                                                iBomber.CreateBonus(this.GridPosition, SpriteType.Key_Bonus, this.collisionBodyID);
                                                break;

                                            case BoxInsideType.Zombie_Green:
                                                // Monsters leave a box in a random direction, passed
                                                // as a lower-case name such as "left". The tablet
                                                // uses the same spelling for its skulls.
                                                iBomber.CreateNewMonster(this.GridPosition,random_direction().ToString().ToLower(), SpriteType.Zombie_Green, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Zombie_Green_Grob:
                                                iBomber.CreateNewMonster(this.GridPosition,random_direction().ToString().ToLower(), SpriteType.Zombie_Green_Grob, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Zombie_Blue:
                                                iBomber.CreateNewMonster(this.GridPosition,random_direction().ToString().ToLower(), SpriteType.Zombie_Blue, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Zombie_Blue_Grob:
                                                iBomber.CreateNewMonster(this.GridPosition,random_direction().ToString().ToLower(), SpriteType.Zombie_Blue_Grob, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Zombie_Violet:
                                                iBomber.CreateNewMonster(this.GridPosition,random_direction().ToString().ToLower(), SpriteType.Zombie_Violet, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Zombie_Violet_Grob:
                                                iBomber.CreateNewMonster(this.GridPosition,random_direction().ToString().ToLower(), SpriteType.Zombie_Violet_Grob, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Bat:
                                                iBomber.CreateNewMonster(this.GridPosition,random_direction().ToString().ToLower(), SpriteType.Bat, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Skull:
                                                iBomber.CreateNewMonster(this.GridPosition,random_direction().ToString().ToLower(), SpriteType.Skull, this.collisionBodyID);
                                                break;
                                            case BoxInsideType.Skull_Tablet:
                                                iBomber.CreateNewMonster(this.GridPosition,random_direction().ToString().ToLower(), SpriteType.Skull_Tablet, this.collisionBodyID);
                                                break;

                                            case BoxInsideType.Gas:
                                            // Gas and exit hatches have their own owner calls and
                                            // get no id list.
                                            iBomber.CreateGasHatch(this.GridPosition);
                                                break;

                                            case BoxInsideType.Exit:
                                            iBomber.CreateExitHatch(this.GridPosition);
                                                break;
                                            case BoxInsideType.None:
                                                this.currentFrameAdditional = -1;
                                                break;
                                        }
                                    }
                                }
                                break;
                        }

                        break;
                    // The player moves first through Update_Engine and then animates. Frames and
                    // the GodMode timer both count milliseconds from gameTime.
                    case SpriteType.Bomber:

                        Update_Engine();

                        timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;

                        switch (objectState)
                        {
                            case ObjectState.GodMode:
                                // The shield timer counts on every update but is checked only on
                                // frame steps, so GodMode ends on the first step after 8000 ms,
                                // about a hundred 80 ms steps.
                                timer+=gameTime.ElapsedGameTime.Milliseconds;
                                break;
                        }
                        if (timeForFrameElapsed > timeForFrame)
                        {
                            timeForFrameElapsed = 0;

                            switch (objectState)
                            {

                                case ObjectState.Live:

                                    timeForFrameElapsed = 0;
                                    switch (direction)
                                    {
                                        // Standing always shows frame 1, the second frame of the
                                        // downward run.
                                        case Direction.Stop:
                                            currentFrame = 1;
                                            break;
                                        // Player walk runs: Up 4–7, Right 12–15, Down 0–3, Left
                                        // 8–11.
                                        case Direction.Up:
                                            if (this.currentFrame < 4 || this.currentFrame > 7)
                                            {
                                                currentFrame = 4;
                                            }
                                            if (this.currentFrame < 7)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 4;
                                            }
                                            break;
                                        case Direction.Right:
                                            if (this.currentFrame < 12 || this.currentFrame > 15)
                                            {
                                                currentFrame = 12;
                                            }
                                            if (this.currentFrame < 15)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 12;
                                            }
                                            break;
                                        case Direction.Down:
                                            if (this.currentFrame < 0 || this.currentFrame > 3)
                                            {
                                                currentFrame = 0;
                                            }
                                            if (this.currentFrame < 3)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 0;
                                            }
                                            break;
                                        case Direction.Left:
                                            if (this.currentFrame < 8 || this.currentFrame > 11)
                                            {
                                                currentFrame = 8;
                                            }
                                            if (this.currentFrame < 11)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 8;
                                            }
                                            break;
                                    }
                                    break;
                                // Shielded walking uses the same runs and adds the overlay loop
                                // 41–44. From -1 it jumps to 41 and shows 42 first, then 43, 44
                                // and 41 again.
                                case ObjectState.GodMode:                        
                                    switch (direction)
                                    {
                                        case Direction.Stop:
                                            currentFrame = 1;
                                            break;
                                        case Direction.Up:
                                            if (this.currentFrame < 4 || this.currentFrame > 7)
                                            {
                                                currentFrame = 4;
                                            }
                                            if (this.currentFrame < 7)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 4;
                                            }
                                            break;
                                        case Direction.Right:
                                            if (this.currentFrame < 12 || this.currentFrame > 15)
                                            {
                                                currentFrame = 12;
                                            }
                                            if (this.currentFrame < 15)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 12;
                                            }
                                            break;
                                        case Direction.Down:
                                            if (this.currentFrame < 0 || this.currentFrame > 3)
                                            {
                                                currentFrame = 0;
                                            }
                                            if (this.currentFrame < 3)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 0;
                                            }
                                            break;
                                        case Direction.Left:
                                            if (this.currentFrame < 8 || this.currentFrame > 11)
                                            {
                                                currentFrame = 8;
                                            }
                                            if (this.currentFrame < 11)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 8;
                                            }
                                            break;
                                    }

                                    if (this.currentFrameAdditional < 41 || this.currentFrameAdditional > 44)
                                    {
                                        currentFrameAdditional = 41;
                                    }
                                    if (this.currentFrameAdditional < 44)
                                    {
                                        currentFrameAdditional++;
                                    }
                                    else
                                    {
                                        currentFrameAdditional = 41;
                                    }


                                    // When the shield expires, the player returns to Live, the
                                    // timer is reset for the next shield, and the overlay is
                                    // hidden.
                                    if (timer > 8000)
                                    {
                                        this.objectState = ObjectState.Live;
                                        timer = 0;
                                        currentFrameAdditional = -1;
                                    }
                                    break;
                                // Dying jumps to 32 from whatever frame was showing and then plays
                                // 33–40, one frame per 80 ms step.
                                case ObjectState.Death:
                                    if (this.currentFrame < 32 || this.currentFrame > 40)
                                    {
                                        currentFrame = 32;
                                    }
                                    if (this.currentFrame < 40)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        timer = 0;
                                        // At the end of the death run the body is halted. With
                                        // lives left, the player comes back shielded at once, with
                                        // the timer already at 0 so the full 8000 ms applies, and
                                        // a life is taken. With 1 life it enters GodMode with 0
                                        // lives, and a later death at 0 lives flags the sprite for
                                        // removal.
                                        this.Body.LinearVelocity = new Vector2(0, 0);

                                        if (GamePredefinitions.BomberLives > 0)
                                        {
                                            this.objectState = ObjectState.GodMode;
                                            GamePredefinitions.BomberLives--;
                                        }
                                        else
                                        {
                                            DeleteCurrent = true;
                                        }
                                    }
                                    break;
                            }
                        }

                        break;
                    // Monster runs differ from the player's: Down 0–3, Left 4–7, Right 8–11, Up
                    // 12–15, with death shown as 33–47 after the jump to 32. Violet, green and
                    // blue zombies share this layout.
                    case SpriteType.Zombie_Violet:

                        Update_Engine();
                        timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                        if (timeForFrameElapsed > timeForFrame)
                        {
                            timeForFrameElapsed = 0;

                            switch (objectState)
                            {
                                case ObjectState.Live:
                                    switch (direction)
                                    {
                                        case Direction.Up:
                                            if (this.currentFrame < 12 || this.currentFrame > 15)
                                            {
                                                currentFrame = 12;
                                            }
                                            if (this.currentFrame < 15)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 12;
                                            }
                                            break;
                                        case Direction.Right:
                                            if (this.currentFrame < 8 || this.currentFrame > 11)
                                            {
                                                currentFrame = 8;
                                            }
                                            if (this.currentFrame < 11)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 8;
                                            }
                                            break;
                                        case Direction.Down:
                                            if (this.currentFrame < 0 || this.currentFrame > 3)
                                            {
                                                currentFrame = 0;
                                            }
                                            if (this.currentFrame < 3)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 0;
                                            }
                                            break;
                                        case Direction.Left:
                                            if (this.currentFrame < 4 || this.currentFrame > 7)
                                            {
                                                currentFrame = 4;
                                            }
                                            if (this.currentFrame < 7)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 4;
                                            }
                                            break;
                                    }
                                    break;
                                case ObjectState.Death:
                                    if (this.currentFrame < 32 || this.currentFrame > 47)
                                    {
                                        currentFrame = 32;
                                    }
                                    if (this.currentFrame < 47)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        // When the death run ends, the monster is removed and the
                                        // shared Monsters_Count drops by one. Reaching zero or
                                        // below plays the hatch sound and shows the exit hint, and
                                        // the kind's score is added either way.
                                        this.DeleteCurrent = true;
                                        GamePredefinitions.Monsters_Count--;
                                        if (GamePredefinitions.Monsters_Count <= 0)
                                        {
                                            SoundSwitcher.playSound("HatchOpened", true);
                                            iBomber.DrawBonusHint(BoxInsideType.Exit);
                                        }
                                        GamePredefinitions.Scores += ScoresChanges.Zombie_Violet;
                                    }
                                    break;
                            }
                        }
                        break;
                    // Coffin zombies always walk with frames 16–31 (Down 16–19, Left 20–23, Right
                    // 24–27, Up 28–31), whatever their state. In Blow, the breaking overlay plays
                    // on top, showing 49–54 after the jump to 48.
                    case SpriteType.Zombie_Violet_Grob:

                        Update_Engine();
                        timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                        if (timeForFrameElapsed > timeForFrame)
                        {
                            timeForFrameElapsed = 0;
                            switch (direction)
                            {
                                case Direction.Up:
                                    if (this.currentFrame < 28 || this.currentFrame > 31)
                                    {
                                        currentFrame = 28;
                                    }
                                    if (this.currentFrame < 31)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        currentFrame = 28;
                                    }
                                    break;
                                case Direction.Right:
                                    if (this.currentFrame < 24 || this.currentFrame > 27)
                                    {
                                        currentFrame = 24;
                                    }
                                    if (this.currentFrame < 27)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        currentFrame = 24;
                                    }
                                    break;
                                case Direction.Down:
                                    if (this.currentFrame < 16 || this.currentFrame > 19)
                                    {
                                        currentFrame = 16;
                                    }
                                    if (this.currentFrame < 19)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        currentFrame = 16;
                                    }
                                    break;
                                case Direction.Left:
                                    if (this.currentFrame < 20 || this.currentFrame > 23)
                                    {
                                        currentFrame = 20;
                                    }
                                    if (this.currentFrame < 23)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        currentFrame = 20;
                                    }
                                    break;
                            }

                            switch (objectState)
                            {
                                case ObjectState.Blow:
                                    if (this.currentFrameAdditional < 48 || this.currentFrameAdditional > 54)
                                    {
                                        currentFrameAdditional = 48;
                                    }
                                    if (this.currentFrameAdditional < 54)
                                    {
                                        currentFrameAdditional++;
                                    }
                                    else
                                    {
                                        // Once the overlay reaches 54, the zombie becomes a Live
                                        // plain Zombie_Violet. The next Update runs that branch,
                                        // where the coffin frame 16–31 lies outside every run and
                                        // is reset on the first step.
                                        timer = 0;
                                        this.objectState = ObjectState.Live;
                                        this.spriteType = SpriteType.Zombie_Violet;
                                        currentFrameAdditional = -1;
                                    }
                                    break;
                            }
                        }
                        break;
                    // Green zombies use the same frame layout and death handling as violet ones;
                    // only the score differs.
                    case SpriteType.Zombie_Green:

                        Update_Engine();
                        timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                        if (timeForFrameElapsed > timeForFrame)
                        {
                            timeForFrameElapsed = 0;

                            switch (objectState)
                            {
                                case ObjectState.Live:
                                    switch (direction)
                                    {
                                        case Direction.Up:
                                            if (this.currentFrame < 12 || this.currentFrame > 15)
                                            {
                                                currentFrame = 12;
                                            }
                                            if (this.currentFrame < 15)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 12;
                                            }
                                            break;
                                        case Direction.Right:
                                            if (this.currentFrame < 8 || this.currentFrame > 11)
                                            {
                                                currentFrame = 8;
                                            }
                                            if (this.currentFrame < 11)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 8;
                                            }
                                            break;
                                        case Direction.Down:
                                            if (this.currentFrame < 0 || this.currentFrame > 3)
                                            {
                                                currentFrame = 0;
                                            }
                                            if (this.currentFrame < 3)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 0;
                                            }
                                            break;
                                        case Direction.Left:
                                            if (this.currentFrame < 4 || this.currentFrame > 7)
                                            {
                                                currentFrame = 4;
                                            }
                                            if (this.currentFrame < 7)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 4;
                                            }
                                            break;
                                    }
                                    break;
                                case ObjectState.Death:
                                    if (this.currentFrame < 32 || this.currentFrame > 47)
                                    {
                                        currentFrame = 32;
                                    }
                                    if (this.currentFrame < 47)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        this.DeleteCurrent = true;
                                        GamePredefinitions.Monsters_Count--;
                                        if (GamePredefinitions.Monsters_Count <= 0)
                                        {
                                            SoundSwitcher.playSound("HatchOpened", true);
                                            iBomber.DrawBonusHint(BoxInsideType.Exit);
                                        }
                                        GamePredefinitions.Scores += ScoresChanges.Zombie_Green;
                                    }
                                    break;
                            }
                        }
                        break;
                    // Green coffin zombie: same coffin walk runs and breaking overlay as the
                    // violet one, turning into Zombie_Green.
                    case SpriteType.Zombie_Green_Grob:
                        Update_Engine();
                        timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                        if (timeForFrameElapsed > timeForFrame)
                        {
                            timeForFrameElapsed = 0;


                            switch (direction)
                            {
                                case Direction.Up:
                                    if (this.currentFrame < 28 || this.currentFrame > 31)
                                    {
                                        currentFrame = 28;
                                    }
                                    if (this.currentFrame < 31)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        currentFrame = 28;
                                    }
                                    break;
                                case Direction.Right:
                                    if (this.currentFrame < 24 || this.currentFrame > 27)
                                    {
                                        currentFrame = 24;
                                    }
                                    if (this.currentFrame < 27)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        currentFrame = 24;
                                    }
                                    break;
                                case Direction.Down:
                                    if (this.currentFrame < 16 || this.currentFrame > 19)
                                    {
                                        currentFrame = 16;
                                    }
                                    if (this.currentFrame < 19)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        currentFrame = 16;
                                    }
                                    break;
                                case Direction.Left:
                                    if (this.currentFrame < 20 || this.currentFrame > 23)
                                    {
                                        currentFrame = 20;
                                    }
                                    if (this.currentFrame < 23)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        currentFrame = 20;
                                    }
                                    break;

                            }

                            switch (objectState)
                            {
                                case ObjectState.Blow:
                                    if (this.currentFrameAdditional < 48 || this.currentFrameAdditional > 54)
                                    {
                                        currentFrameAdditional = 48;
                                    }
                                    if (this.currentFrameAdditional < 54)
                                    {
                                        currentFrameAdditional++;
                                    }
                                    else
                                    {
                                        timer = 0;
                                        this.objectState = ObjectState.Live;
                                        this.spriteType = SpriteType.Zombie_Green;
                                        currentFrameAdditional = -1;
                                    }
                                    break;
                            }
                        }
                        break;
                    // Blue zombies add tunnelling. GoUnderground (frames 65–72) and GoUpground
                    // (56–63) carry them two cells past an obstacle, as planned in MonsterNewPos.
                    case SpriteType.Zombie_Blue:
                        Update_Engine();
                        timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                        if (timeForFrameElapsed > timeForFrame)
                        {
                            timeForFrameElapsed = 0;

                            switch (objectState)
                            {
                                // Born and Blow hold the current frame for blue zombies.
                                case ObjectState.Born:
                                    break;
                                case ObjectState.Blow:
                                    break;
                                case ObjectState.Live:
                                    switch (direction)
                                    {
                                        case Direction.Up:
                                            if (this.currentFrame < 12 || this.currentFrame > 15)
                                            {
                                                currentFrame = 12;
                                            }
                                            if (this.currentFrame < 15)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 12;
                                            }
                                            break;
                                        case Direction.Right:
                                            if (this.currentFrame < 8 || this.currentFrame > 11)
                                            {
                                                currentFrame = 8;
                                            }
                                            if (this.currentFrame < 11)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 8;
                                            }
                                            break;
                                        case Direction.Down:
                                            if (this.currentFrame < 0 || this.currentFrame > 3)
                                            {
                                                currentFrame = 0;
                                            }
                                            if (this.currentFrame < 3)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 0;
                                            }
                                            break;
                                        case Direction.Left:
                                            if (this.currentFrame < 4 || this.currentFrame > 7)
                                            {
                                                currentFrame = 4;
                                            }
                                            if (this.currentFrame < 7)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 4;
                                            }
                                            break;
                                    }
                                    break;
                                case ObjectState.Death:
                                    if (this.currentFrame < 32 || this.currentFrame > 47)
                                    {
                                        currentFrame = 32;
                                    }
                                    if (this.currentFrame < 47)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        this.DeleteCurrent = true;
                                        GamePredefinitions.Monsters_Count--;
                                        if (GamePredefinitions.Monsters_Count <= 0)
                                        {
                                            SoundSwitcher.playSound("HatchOpened", true);
                                            iBomber.DrawBonusHint(BoxInsideType.Exit);
                                        }
                                        GamePredefinitions.Scores += ScoresChanges.Zombie_Blue;
                                    }
                                    break;
                                // Rising ends by returning to Live with a random direction that
                                // does not reverse the current one.
                                case ObjectState.GoUpground:
                                    if (this.currentFrame < 55 || this.currentFrame > 63)
                                    {
                                        currentFrame = 55;
                                    }
                                    if (this.currentFrame < 63)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        this.objectState = ObjectState.Live;
                                        this.direction = random_direction(true);
                                    }
                                    break;

                                // Sinking ends with the teleport. The body is halted, GridPosition
                                // and the body position jump to the target two cells away, and the
                                // rise animation starts on the next step.
                                case ObjectState.GoUnderground:
                                    if (this.currentFrame < 64 || this.currentFrame > 72)
                                    {
                                        currentFrame = 64;
                                    }
                                    if (this.currentFrame < 72)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        this.Body.LinearVelocity = new Vector2(0, 0);
                                        GridPosition = new_grid_position;
                                        this.Body.Position = new_position;
                                        this.objectState = ObjectState.GoUpground;
                                    }
                                    break;
                            }
                        }
                        break;
                    // Blue coffin zombie: same coffin runs and overlay as the other coffin kinds,
                    // becoming Zombie_Blue.
                    case SpriteType.Zombie_Blue_Grob:
                        Update_Engine();
                        timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                        if (timeForFrameElapsed > timeForFrame)
                        {
                            timeForFrameElapsed = 0;

                            switch (direction)
                            {
                                case Direction.Up:
                                    if (this.currentFrame < 28 || this.currentFrame > 31)
                                    {
                                        currentFrame = 28;
                                    }
                                    if (this.currentFrame < 31)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        currentFrame = 28;
                                    }
                                    break;
                                case Direction.Right:
                                    if (this.currentFrame < 24 || this.currentFrame > 27)
                                    {
                                        currentFrame = 24;
                                    }
                                    if (this.currentFrame < 27)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        currentFrame = 24;
                                    }
                                    break;
                                case Direction.Down:
                                    if (this.currentFrame < 16 || this.currentFrame > 19)
                                    {
                                        currentFrame = 16;
                                    }
                                    if (this.currentFrame < 19)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        currentFrame = 16;
                                    }
                                    break;
                                case Direction.Left:
                                    if (this.currentFrame < 20 || this.currentFrame > 23)
                                    {
                                        currentFrame = 20;
                                    }
                                    if (this.currentFrame < 23)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        currentFrame = 20;
                                    }
                                    break;

                            }

                            switch (objectState)
                            {
                                case ObjectState.Blow:
                                    if (this.currentFrameAdditional < 48 || this.currentFrameAdditional > 54)
                                    {
                                        currentFrameAdditional = 48;
                                    }
                                    if (this.currentFrameAdditional < 54)
                                    {
                                        currentFrameAdditional++;
                                    }
                                    else
                                    {
                                        timer = 0;
                                        this.objectState = ObjectState.Live;
                                        this.spriteType = SpriteType.Zombie_Blue;
                                        currentFrameAdditional = -1;
                                    }
                                    break;
                            }
                        }
                        break;
                    // Skulls have five-frame runs: Down 0–4, Left 5–9, Right 10–14, Up 15–19. They
                    // die through 21–26 after the jump to 20.
                    case SpriteType.Skull:
                        Update_Engine();
                        timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                        if (timeForFrameElapsed > timeForFrame)
                        {
                            timeForFrameElapsed = 0;

                            switch (objectState)
                            {
                                case ObjectState.Live:
                                    switch (direction)
                                    {
                                        case Direction.Up:
                                            if (this.currentFrame < 15 || this.currentFrame > 19)
                                            {
                                                currentFrame = 15;
                                            }
                                            if (this.currentFrame < 19)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 15;
                                            }
                                            break;
                                        case Direction.Right:
                                            if (this.currentFrame < 10 || this.currentFrame > 14)
                                            {
                                                currentFrame = 10;
                                            }
                                            if (this.currentFrame < 14)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 10;
                                            }
                                            break;
                                        case Direction.Down:
                                            if (this.currentFrame < 0 || this.currentFrame > 4)
                                            {
                                                currentFrame = 0;
                                            }
                                            if (this.currentFrame < 4)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 0;
                                            }
                                            break;
                                        case Direction.Left:
                                            if (this.currentFrame < 5 || this.currentFrame > 9)
                                            {
                                                currentFrame = 5;
                                            }
                                            if (this.currentFrame < 9)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 5;
                                            }
                                            break;
                                    }
                                    break;
                                case ObjectState.Death:
                                    if (this.currentFrame < 20 || this.currentFrame > 26)
                                    {
                                        currentFrame = 20;
                                    }
                                    if (this.currentFrame < 26)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        this.DeleteCurrent = true;
                                        GamePredefinitions.Monsters_Count--;
                                        if (GamePredefinitions.Monsters_Count <= 0)
                                        {
                                            SoundSwitcher.playSound("HatchOpened", true);
                                            iBomber.DrawBonusHint(BoxInsideType.Exit);
                                        }
                                        GamePredefinitions.Scores += ScoresChanges.Skull;
                                    }
                                    break;
                            }
                        }
                        break;
                    // A tablet does nothing until a blast sets it to Born. It then steps up to
                    // frame 8 and spawns skulls.
                    case SpriteType.Skull_Tablet:
                        switch (objectState)
                        {
                            case ObjectState.Born:
                                timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                                if (timeForFrameElapsed > timeForFrame)
                                {
                                    timeForFrameElapsed = 0;
                                    if (this.currentFrame < 0 || this.currentFrame > 8)
                                    {
                                        currentFrame = 0;
                                    }
                                    if (this.currentFrame < 8)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        // Each orthogonal neighbour whose cell is None gets a
                                        // skull, created on the tablet's own cell and sent toward
                                        // that neighbour. Grid Y+1 is "up", as in CanMove. Up to
                                        // four skulls can appear.
                                        timer = 0;
                                        if (Grid.GetElementByIndex((int)this.GridPosition.X + 1, (int)this.GridPosition.Y).CellType == Grid.CellType.None)
                                        {
                                            iBomber.CreateNewMonster(new Vector2((int)this.GridPosition.X, (int)this.GridPosition.Y),"right",SpriteType.Skull,this.collisionBodyID);
                                        }
                                        if (Grid.GetElementByIndex((int)this.GridPosition.X - 1, (int)this.GridPosition.Y).CellType == Grid.CellType.None)
                                        {
                                            iBomber.CreateNewMonster(new Vector2((int)this.GridPosition.X, (int)this.GridPosition.Y), "left", SpriteType.Skull, this.collisionBodyID);
                                        }
                                        if (Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y + 1).CellType == Grid.CellType.None)
                                        {
                                            iBomber.CreateNewMonster(new Vector2((int)this.GridPosition.X, (int)this.GridPosition.Y), "up", SpriteType.Skull, this.collisionBodyID);
                                        }
                                        if (Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y - 1).CellType == Grid.CellType.None)
                                        {
                                            iBomber.CreateNewMonster(new Vector2((int)this.GridPosition.X, (int)this.GridPosition.Y), "down", SpriteType.Skull, this.collisionBodyID);
                                        }

                                        // With Death set, later Updates no longer enter the Born
                                        // branch, so the skulls are spawned only once.
                                        this.DeleteCurrent = true;
                                        this.objectState = ObjectState.Death;
                                    }
                                }
                                break;
                        }
                        break;
                    // Bats use the zombie walk layout 0–15 and die through 17–21 after the jump to
                    // 16. Their score is the skull's.
                    case SpriteType.Bat:
                        Update_Engine();
                        timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                        if (timeForFrameElapsed > timeForFrame)
                        {
                            timeForFrameElapsed = 0;

                            switch (objectState)
                            {
                                case ObjectState.Live:
                                    switch (direction)
                                    {
                                        case Direction.Up:
                                            if (this.currentFrame < 12 || this.currentFrame > 15)
                                            {
                                                currentFrame = 12;
                                            }
                                            if (this.currentFrame < 15)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 12;
                                            }
                                            break;
                                        case Direction.Right:
                                            if (this.currentFrame < 8 || this.currentFrame > 11)
                                            {
                                                currentFrame = 8;
                                            }
                                            if (this.currentFrame < 11)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 8;
                                            }
                                            break;
                                        case Direction.Down:
                                            if (this.currentFrame < 0 || this.currentFrame > 3)
                                            {
                                                currentFrame = 0;
                                            }
                                            if (this.currentFrame < 3)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 0;
                                            }
                                            break;
                                        case Direction.Left:
                                            if (this.currentFrame < 4 || this.currentFrame > 7)
                                            {
                                                currentFrame = 4;
                                            }
                                            if (this.currentFrame < 7)
                                            {
                                                currentFrame++;
                                            }
                                            else
                                            {
                                                currentFrame = 4;
                                            }
                                            break;
                                    }
                                    break;
                                case ObjectState.Death:
                                    if (this.currentFrame < 16 || this.currentFrame > 21)
                                    {
                                        currentFrame = 16;
                                    }
                                    if (this.currentFrame < 21)
                                    {
                                        currentFrame++;
                                    }
                                    else
                                    {
                                        this.DeleteCurrent = true;
                                        GamePredefinitions.Monsters_Count--;
                                        if (GamePredefinitions.Monsters_Count <= 0)   // Все монстры куда-то деволись
                                        {
                                            SoundSwitcher.playSound("HatchOpened", true);
                                            iBomber.DrawBonusHint(BoxInsideType.Exit);
                                        }
                                        GamePredefinitions.Scores += ScoresChanges.Skull;
                                    }
                                    break;
                            }
                        }
                        break;

                    
                    // A bomb moves only when pushed, loops frames 1–6 then 0, and runs a fuse
                    // unless Bomb_With_Button is set.
                    case SpriteType.Bomb:

                        Update_Engine();
                        timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                        if (timeForFrameElapsed > timeForFrame)
                        {
                            timeForFrameElapsed = 0;

                            if (this.currentFrame < 0 || this.currentFrame > 6)
                            {
                                currentFrame = 0;
                            }
                            if (this.currentFrame < 6)
                            {
                                currentFrame++;
                            }
                            else
                            {
                                currentFrame = 0;
                            }
                        }

                        switch(GamePredefinitions.Bomb_With_Button)
                        {
                            case false:
                                // The fuse counts the milliseconds since the sprite was created.
                                // Past 2500 ms, the bomb flags itself and asks the owner to
                                // explode its cell, passing its own BodyId as the blast id. In
                                // button mode the fuse is frozen, and the bomb goes off only when
                                // BlowUpTheBomb is called for it elsewhere.
                                timer += gameTime.ElapsedGameTime.Milliseconds;

                                if (timer > 2500)
                                {
                                    this.DeleteCurrent = true;
                                    // Определяет взрыв по координатам и взрывает
                                    iBomber.BlowUpTheBomb(GridPosition, Body.BodyId);
                                }
                                break;
                        }
                        
                        break;
                    // Blast pieces play frames 1–11 and then remove themselves. They also take one
                    // entry, the first equal to their collisionBodyID[0], out of the shared
                    // Bomb_Collisions_ID list; the break stops after that single entry.
                    case SpriteType.Bomb_Blow: //удаление из массива коллизий объекта взрыв

                        timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                        if (timeForFrameElapsed > timeForFrame)
                        {
                            timeForFrameElapsed = 0;
                            if (currentFrame < 0 || currentFrame > 11)
                            {
                                currentFrame = 0;
                            }
                            if (currentFrame < 11)
                            {
                                currentFrame++;
                            }
                            else
                            {
                                DeleteCurrent = true;

                                for (int i = 0; i < GamePredefinitions.Bomb_Collisions_ID.Count; i++)
                                {
                                    if (GamePredefinitions.Bomb_Collisions_ID[i] == collisionBodyID[0])
                                    {
                                        GamePredefinitions.Bomb_Collisions_ID.RemoveAt(i);
                                        break;
                                    }
                                } 
                            }                           
                        }

                        break;
                    // Bonus sprites show one still frame each, 0–15 in the order of these cases,
                    // so their texture list must hold the pickups in that order. Box overlays list
                    // the same kinds shifted up by 8.
                    case SpriteType.Shield_Bonus:
                        currentFrame = 0;
                        break;
                    case SpriteType.Shield_AntibonusBonus:
                        currentFrame = 1;
                        break;
                    case SpriteType.Bomb_Bonus:
                        currentFrame = 2;
                        break;
                    case SpriteType.Bomb_AntibonusBonus:
                        currentFrame = 3;
                        break;
                    case SpriteType.Control_Bonus:
                        currentFrame = 4;
                        break;
                    case SpriteType.Control_Antibonus:
                        currentFrame = 5;
                        break;
                    case SpriteType.Kick_Bonus:
                        currentFrame = 6;
                        break;
                    case SpriteType.Kick_AntibonusBonus:
                        currentFrame = 7;
                        break;
                    case SpriteType.Life_Bonus:
                        currentFrame = 8;
                        break;
                    case SpriteType.Life_AntibonusBonus:
                        currentFrame = 9;
                        break;
                    case SpriteType.Power_Bonus:
                        currentFrame = 10;
                        break;
                    case SpriteType.Power_AntibonusBonus:
                        currentFrame = 11;
                        break;
                    case SpriteType.Speed_Bonus:
                        currentFrame = 12;
                        break;
                    case SpriteType.Speed_AntibonusBonus:
                        currentFrame = 13;
                        break;
                    case SpriteType.Search_Bonus:
                        currentFrame = 14;
                        break;
                    case SpriteType.Key_Bonus:
                        currentFrame = 15;
                        break;
                    // Gas sits idle for more than 5000 ms, then plays overlay frames 2–16 at the
                    // default 60 ms per frame. It then resets the timer and hides the overlay, so
                    // the cycle repeats. Frame time only accrues once the idle time has passed.
                    case SpriteType.Gas:

                        timer += gameTime.ElapsedGameTime.Milliseconds;
                        if (timer > 5000)
                        {
                            timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                            if (timeForFrameElapsed > timeForFrame)
                            {
                                timeForFrameElapsed = 0;

                                if (this.currentFrameAdditional < 1 || this.currentFrameAdditional > 16)
                                {
                                    currentFrameAdditional = 1;
                                }
                                if (this.currentFrameAdditional < 16)
                                {
                                    currentFrameAdditional++;                                 
                                }
                                else
                                {
                                    timer = 0;
                                    currentFrameAdditional = -1;
                                }
                            }                           
                        }
                        break;
                    // A hatch shows frame 1 once Hatch_Opened is set, and frame 0 before that.
                    case SpriteType.Hatch:
                        if (GamePredefinitions.Hatch_Opened)
                        {
                            this.currentFrame = 1; 
                        }
                        else
                        {
                            this.currentFrame = 0;
                        }
                        break;
                }
            }

          
            /// <summary>
            /// Есть тут понятие - сделал и понятие - сделай
            /// </summary>
            /// <returns></returns>
            private bool CanMove(Direction _direction, Vector2 GridPosition, out int X_offset, out int Y_offset, out Grid.GridStruct next_cell, bool throughtToCells, bool isItMouse, bool isBomber)
            {
                // Works out the step offset, then judges the target cell. A step is one cell, or
                // two when throughtToCells is set, but isItMouse always forces one because its
                // test comes first. Grid Y+1 is Up and Y−1 is Down. Stop gives offset 0, so the
                // sprite's own cell is tested.
                int X = 0;
                int Y = 0;

                //Определяем смещение в необходимоеш клетке
                switch (_direction)
                {
                    case Direction.Up:
                        X = 0;
                        Y = isItMouse ? 1 : throughtToCells ? 2 : 1;
                        break;
                    case Direction.Down:
                        X = 0;
                        Y = isItMouse ? -1 : throughtToCells ? -2 : -1;
                        break;
                    case Direction.Left:
                        X = isItMouse ? -1 : throughtToCells ? -2 : -1;
                        Y = 0;
                        break;
                    case Direction.Right:
                        X = isItMouse ? 1 : throughtToCells ? 2 : 1;
                        Y = 0;
                        break;
                 }

                X_offset = X;
                Y_offset = Y;

                // All three out parameters are set before any return, so callers can read the
                // offset and the cell even when the answer is false.
                next_cell = Grid.GetElementByIndex((int)GridPosition.X + X, (int)GridPosition.Y + Y);

                // Box and Stone cells let only mouse movers through. Error cells block everyone.
                // Bomb cells block everyone except a player pushing with Bomb_Push. Any other cell
                // type is passable.
                switch (next_cell.CellType)
                {
                    case Grid.CellType.Box:
                        if (isItMouse)
                        {
                            return true;
                        }
                        if (isBomber)          // Если это бомбер
                        {
                            return false;
                        }
                        return false;
                    case Grid.CellType.Error:
                        if (isItMouse)
                        {
                            return false;
                        }
                        return false;
                    case Grid.CellType.Bomb:
                        if (isItMouse)
                        {
                            return false;
                        }
                        // Pushing: a player walking into a bomb with Bomb_Push set checks again
                        // two cells ahead through the recursive call. From (2,3) moving Right into
                        // a bomb at (3,3), the move is allowed when (4,3) is not Box, Error, Bomb
                        // or Stone. Without Bomb_Push the bomb blocks.
                        if (isBomber && _direction != Direction.Stop && !throughtToCells)
                        {
                            if (GamePredefinitions.Bomb_Push)
                            {
                                int x, y;
                                Grid.GridStruct block;
                                if (CanMove(_direction, GridPosition, out x, out y,out block, true, false,true))
                                {
                                    return true;
                                }
                                return false;
                            }                            
                            return false;
                        }

                        if (isBomber && _direction != Direction.Stop)
                        {
                            if (throughtToCells)
                            {
                                //Значит через двойную проверку проходит
                                if (next_cell.CellType == Grid.CellType.None)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }                              
                            }
                        }

                        return false;
                    case Grid.CellType.Stone:
                        if (isItMouse)
                        {
                            return true;
                        }
                        return false;
                }

                return true;
            }

            /// <summary>
            /// Walker check used by monsters and sliding bombs: one cell, no mouse rules and no
            /// push, so a bomb in the way always blocks.
            /// </summary>
            private bool CanMove(Direction _direction, Vector2 GridPosition, out int X_offset, out int Y_offset, out Grid.GridStruct next_cell)
            {
                return CanMove(_direction, GridPosition, out X_offset, out Y_offset, out next_cell,false, false,false);
            }

            /// <summary>
            /// Bats use this check: one cell, and Box and Stone cells do not stop them.
            /// </summary>
            private bool CanMoveMouse(Direction _direction, Vector2 GridPosition, out int X_offset, out int Y_offset, out Grid.GridStruct next_cell)
            {
                return CanMove(_direction, GridPosition, out X_offset, out Y_offset, out next_cell, false, true, false);
            }

            /// <summary>
            /// The blue zombie's tunnel check: the cell two ahead, with walker rules.
            /// </summary>
            private bool CanMoveThroughtTwoCells(Direction _direction, Vector2 GridPosition, out int X_offset, out int Y_offset, out Grid.GridStruct next_cell)
            {
                return CanMove(_direction, GridPosition, out X_offset, out Y_offset, out next_cell, true, false,false);
            }
            
            /// <summary>
            /// Начнаки движения для зомби
            /// </summary>
            public void StartZombieMove()
            {
              // A monster's first step. It only delegates to MonsterNewPos, so a monster that is
              // not Live is halted instead of starting.
              MonsterNewPos();
         
            }

            /// <summary>
            /// !Начнаки движения для бомбера! 
            /// Если бомбер не ходит -  он определяет направление и клетки, относительно уже текущего положения.
            /// Окргуляет элемент перед ним до целого целочисленного - то есть если он стоит в середине клетки, округляет его текущее положение, 
            /// а не прошлого. Обновлет старые и новые значения .NEW - присваивает их.
            /// Если бомбер находит- он направляет анимацию в заранее выбранном направлении (во время ожидания нажатия кнопки).
            /// 
            /// Если бомбер уже ходит - возможны следующаи обращения:
            /// В одно направление ходьба: Если до середины - пришел бы в новое состояние, иначе он идет - без зміен. 
            /// В противоположные направления ходьба: Проверяю куда идет - только ожидаю когда достигнет середины перемещаемой клетки, 
            /// затем меняем парметры. в СТОП только заново обращаемс к arrow а - матрица может изменится за время нахождения в середине
            /// Если направления под углом 90 градусов:
            /// Ожидаем достижения центра, в слйд - такого не может быть, поэтому мгновенно ставим в стоп его и обнуляем направление.
            /// 
            /// </summary>
            /// <param name="_direction"></param>
            public void StartMove(Direction _direction)
            {
                // A dying player ignores input.
                if (objectState == ObjectState.Death)
                {
                    return;
                }
                // Standing still. If the step is allowed, only the plan is set here: direction,
                // start and target from the grid, in simulation units. Update_Engine then gives
                // the body its velocity.
                if (Body.LinearVelocity == new Vector2(0, 0)) // Бомбер еще не сдвигается
                {
                    int x_new, y_new;
                    Grid.GridStruct next_cell;
                    if (CanMove(_direction, this.GridPosition, out x_new, out y_new, out next_cell, false, false, true))
                    {
                        this.direction = _direction;
                        // Grid cell Position values are converted with ConvertUnits.ToSimUnits so
                        // they can be compared with Body.Position.
                        old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                        old_grid_position = this.GridPosition;
                        old_position = ConvertUnits.ToSimUnits(old_position);

                        new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_new, (int)this.GridPosition.Y + y_new).Position;
                        new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                        new_position = ConvertUnits.ToSimUnits(new_position);
                    }
                }
                else if (this.direction == _direction) // Если направления - одинаковы
                {
                    // Same direction while moving. The next step is planned only once the body has
                    // reached or passed the target along the axis of travel; before that the
                    // request is ignored and the current step continues. Up counts as reached when
                    // physics Y is at or below the target, because Up lowers Y.
                    switch (this.direction)
                    {
                        case Direction.Up:
                            if (this.Body.Position.Y <= new_position.Y)
                            {
                                PrimaryMovement(_direction);
                            }
                            break;
                        case Direction.Down:
                            if (this.Body.Position.Y >= new_position.Y)
                            {
                                PrimaryMovement(_direction);
                            }
                            break;
                        case Direction.Left:
                            if (this.Body.Position.X <= new_position.X )
                            {
                                PrimaryMovement(_direction);
                            }
                            break;
                        case Direction.Right:
                            if (this.Body.Position.X >= new_position.X )
                            {
                                PrimaryMovement(_direction);
                            }
                            break;
                    }
                }
                else // Если направления противоположены
                {
                 
                    // Different direction while moving. An opposite direction swaps start and
                    // target at once, so the body turns back mid-cell. A perpendicular direction
                    // waits until the target is reached and then uses SecondaryMovement. Stop
                    // matters only with the Slide control type.
                    switch (this.direction)
                    {
                        case Direction.Up:
                            switch (_direction)
                            {
                                case Direction.Down:
                                    // Moving Up from (2,3) to (2,4), pressing Down gives start
                                    // (2,4), target (2,3) and direction Down. The player heads
                                    // back to the cell it came from without waiting for the
                                    // centre.
                                    Vector2 old_position_t = old_position;
                                    Vector2 old_grid_position_t = old_grid_position;

                                    old_position = new_position;
                                    old_grid_position = new_grid_position;

                                    new_position = old_position_t;
                                    new_grid_position = old_grid_position_t;
                                    direction = Direction.Down;
                                    break;
                                case Direction.Left:
                                    // A turn is taken only at the cell centre. Until the body has
                                    // reached the target Y the request is dropped, so the turn
                                    // happens only on a call made after the target has been
                                    // reached.
                                    if (this.Body.Position.Y <= new_position.Y)
                                    {
                                        SecondaryMovement(_direction);
                                    }
                                    break;
                                case Direction.Right:
                                    if (this.Body.Position.Y <= new_position.Y)
                                    {
                                        SecondaryMovement(_direction);
                                    }
                                    break;
                                case Direction.Stop:
                                    // With Slide controls, letting go stops the player exactly on
                                    // the target cell once it is reached; before that the call
                                    // returns and the step continues. Under other control types,
                                    // Stop changes nothing here.
                                    if (Consts.Settings.control_type == JSON_Helper.StickType.Slide)
                                    {
                                        if (this.Body.Position.Y > new_position.Y) // Клетка еще не пройдена
                                        {
                                        return;
                                        }

                                        // Клетка пройдена
                                        this.Body.LinearVelocity = new Vector2(0, 0);
                                        this.direction = Direction.Stop;
                                        // Snapping onto the target removes any overshoot from the
                                        // last physics step.
                                        this.Body.Position = new_position;
                                    }
                                    break;

                            }
                            break;
                        case Direction.Down:
                            switch (_direction)
                            {
                                case Direction.Up:
                                    Vector2 old_position_t = old_position;
                                    Vector2 old_grid_position_t = old_grid_position;

                                    old_position = new_position;
                                    old_grid_position = new_grid_position;

                                    new_position = old_position_t;
                                    new_grid_position = old_grid_position_t;
                                    direction = Direction.Up;
                                    break;
                                case Direction.Left:
                                    // Down mirrors Up with the comparisons reversed, since Down
                                    // raises physics Y.
                                    if (this.Body.Position.Y >= new_position.Y)
                                    {
                                        SecondaryMovement(_direction);
                                    }
                                    break;
                                case Direction.Right:
                                    if (this.Body.Position.Y >= new_position.Y)
                                    {
                                      SecondaryMovement(_direction);
                                    }
                                    break;
                                case Direction.Stop:
                                    if (Consts.Settings.control_type == JSON_Helper.StickType.Slide)
                                    {
                                        if (this.Body.Position.Y < new_position.Y) // Клетка еще не пройдена
                                        {
                                           return;
                                        }

                                        // Клетка пройдена
                                        this.Body.LinearVelocity = new Vector2(0, 0);
                                        this.direction = Direction.Stop;
                                        this.Body.Position = new_position;
                                    }
                                    break;
                            }
                            break;
                        // Left and Right compare on X. Moving Left, the target is reached at or
                        // below its X; moving Right, at or above it.
                        case Direction.Left:
                            switch (_direction)
                            {
                                case Direction.Right:
                                    Vector2 old_position_t = old_position;
                                    Vector2 old_grid_position_t = old_grid_position;

                                    old_position = new_position;
                                    old_grid_position = new_grid_position;

                                    new_position = old_position_t;
                                    new_grid_position = old_grid_position_t;

                                    direction = Direction.Right;
                                    break;
                                case Direction.Up:
                                    if (this.Body.Position.X <= new_position.X)
                                    {
                                       SecondaryMovement(_direction);
                                    }
                                    break;
                                case Direction.Down:
                                    if (this.Body.Position.X <= new_position.X)
                                    {
                                      SecondaryMovement(_direction);
                                    }
                                    break;
                                case Direction.Stop:
                                    if (Consts.Settings.control_type == JSON_Helper.StickType.Slide)
                                    {
                                        if (this.Body.Position.X > new_position.X) // Клетка еще не пройдена
                                        {
                                        return;
                                        }

                                        // Клетка пройдена
                                        this.Body.LinearVelocity = new Vector2(0, 0);
                                        this.direction = Direction.Stop;
                                        this.Body.Position = new_position;
                                    }
                                    break;

                            }

                            break;
                        case Direction.Right:
                            switch (_direction)
                            {
                                case Direction.Left:
                                    Vector2 old_position_t = old_position;
                                    Vector2 old_grid_position_t = old_grid_position;

                                    old_position = new_position;
                                    old_grid_position = new_grid_position;
                                   
                                    new_position = old_position_t;
                                    new_grid_position = old_grid_position_t;
                                   
                                    direction = Direction.Left;
                                    break;
                                case Direction.Up:
                                    if (this.Body.Position.X >= new_position.X)
                                    {
                                        SecondaryMovement(_direction);
                                    }
                                    break;
                                case Direction.Down:
                                    if (this.Body.Position.X >= new_position.X)
                                    {
                                       SecondaryMovement(_direction);
                                    }
                                    break;
                                case Direction.Stop:
                                    if (Consts.Settings.control_type == JSON_Helper.StickType.Slide)
                                    {
                                        if (this.Body.Position.X < new_position.X) // Клетка еще не пройдена
                                        {
                                            return;
                                        }

                                        // Клетка пройдена
                                        this.Body.LinearVelocity = new Vector2(0, 0);
                                        this.direction = Direction.Stop;
                                        this.Body.Position = new_position;
                                    }
                                    break;

                            }
                            break;
                    }
                }
            }

            /// <summary>
            /// Резервные перемещения только в обычном сдвиге, без смены
            /// </summary>
            /// <param name="_direction"></param>
            private void PrimaryMovement(Direction _direction)
            {
                // Plans the next step in the same direction from GridPosition, using the player
                // rules of CanMove, so push checks apply.
                int x_new, y_new;
                Grid.GridStruct next_cell;

              

                if (CanMove(_direction, this.GridPosition, out x_new, out y_new, out next_cell, false, false, true))
                {                   
                    {
                        
                            this.direction = _direction;
                            old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                            old_grid_position = this.GridPosition;
                            old_position = ConvertUnits.ToSimUnits(old_position);

                            new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_new, (int)this.GridPosition.Y + y_new).Position;
                            new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                            new_position = ConvertUnits.ToSimUnits(new_position);                  
                    }
                    
                }
                else
                {
                    // Blocked: with Slide controls the player stops. Otherwise direction and
                    // velocity are left as they are for Update_Engine to finish the step.
                    if (Consts.Settings.control_type == JSON_Helper.StickType.Slide)
                    {
                         this.direction = Direction.Stop;
                         this.Body.LinearVelocity = new Vector2(0, 0);
                    }
                }                             
            }

            /// <summary>
            /// Резервные перемещения только в хитром сдвиге - поэтому 1 координата обновляется до округленно целого
            /// </summary>
            /// <param name="_direction"></param>
            private void SecondaryMovement(Direction _direction)
            {
                int x_new, y_new;
                Grid.GridStruct next_cell;

                // Turning at the centre first commits the reached cell as GridPosition, because
                // the turn is planned from that cell and not from the cell where the step started.
                GridPosition = new_grid_position; // Установка в новую позицию
               

                // If the new direction is blocked, the player keeps going the old way when it can,
                // so a turn pressed against a wall does not stop it. If both ways are blocked, the
                // plan stays as it was.
                if (CanMove(_direction, this.GridPosition, out x_new, out y_new, out next_cell, false, false, true))
                {
                    {
                        
                            this.direction = _direction;
                            old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                            old_grid_position = this.GridPosition;
                            old_position = ConvertUnits.ToSimUnits(old_position);

                            new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_new, (int)this.GridPosition.Y + y_new).Position;
                            new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                            new_position = ConvertUnits.ToSimUnits(new_position);                       
                    }
                }
                else // Есть вреоятность, что надо пробовать в направлении текущем
                {
                    int x_old, y_old;
                    Grid.GridStruct next_cell2;

                    if (CanMove(this.direction, this.GridPosition, out x_old, out y_old, out next_cell2, false, false, true))
                    {
                        {                          
                                this.direction = this.direction;
                                old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                old_grid_position = this.GridPosition;
                                old_position = ConvertUnits.ToSimUnits(old_position);

                                new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_old, (int)this.GridPosition.Y + y_old).Position;
                                new_grid_position = new Vector2(this.GridPosition.X + x_old, this.GridPosition.Y + y_old);
                                new_position = ConvertUnits.ToSimUnits(new_position);
                            
                        }
                    }


                }               
            }

            /// <summary>
            /// Chooses a monster's next target cell and direction. Monster_Move calls it at the end
            /// of each step, and StartZombieMove calls it for the first step. A monster that is not
            /// Live is halted instead. The loop runs until a choice is made; after ten failed
            /// random tries a blocked monster settles for its current cell.
            /// </summary>
            private void MonsterNewPos()
            {
                if (objectState == ObjectState.Live)
                {
                    bool canContinueMove = false;
                    int x_new, y_new; // Новый offset
                    Grid.GridStruct next_cell;
                    // Bats choose directions their own way and fly over boxes and stones.
                    bool zombie_wait = false;
                    // Blue zombies may tunnel two cells when a single step is blocked.
                    bool zombie_throught_two_blocks_and_wait_too = false;

                    switch (spriteType)
                    {
                        case SpriteType.Zombie_Blue:
                            zombie_throught_two_blocks_and_wait_too = true;
                            break;
                        case SpriteType.Bat:
                            zombie_wait = true;
                            break;
                    }

                    // Starting from the current direction keeps monsters walking straight until
                    // something blocks them.
                    Direction _direction = direction;
                    // Counts failed random picks; the give-up branches take over once it reaches
                    // ten.
                    int counter = 0;
                    while (!canContinueMove)
                    {
                        // Each pass of the loop draws 0–100. A draw below 20, 20 values out of
                        // 101, lets a monster next to a Live player step onto the player's cell;
                        // otherwise the kind's own rule applies.
                        int x_plus_from_bomber = r.Next(0, 101);
                        int max_plys_x = 20;
                        
                        // Only the four orthogonal neighbours count, and the player's GridPosition
                        // must equal the neighbour cell exactly.
                        if (new Vector2(GridPosition.X + 1, GridPosition.Y) == BomberSprite.GridPosition && BomberSprite.objectState == ObjectState.Live && x_plus_from_bomber < max_plys_x)
                        {
                            _direction = Direction.Right;

                            if (this.CanMove(_direction, this.GridPosition, out x_new, out y_new, out next_cell))
                            {
                                canContinueMove = true;
                                direction = _direction;
                                old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                old_grid_position = this.GridPosition;
                                old_position = ConvertUnits.ToSimUnits(old_position);

                                new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_new, (int)this.GridPosition.Y + y_new).Position;
                                new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                                new_position = ConvertUnits.ToSimUnits(new_position);
                            }
                        }
                        else
                        if (new Vector2(GridPosition.X - 1, GridPosition.Y) == BomberSprite.GridPosition && BomberSprite.objectState == ObjectState.Live && x_plus_from_bomber < max_plys_x)
                        {
                            _direction = Direction.Left;

                            if (this.CanMove(_direction, this.GridPosition, out x_new, out y_new, out next_cell))
                            {
                                canContinueMove = true;
                                direction = _direction;
                                old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                old_grid_position = this.GridPosition;
                                old_position = ConvertUnits.ToSimUnits(old_position);

                                new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_new, (int)this.GridPosition.Y + y_new).Position;
                                new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                                new_position = ConvertUnits.ToSimUnits(new_position);
                            }
                        }
                        else
                        if (new Vector2(GridPosition.X, GridPosition.Y + 1) == BomberSprite.GridPosition && BomberSprite.objectState == ObjectState.Live && x_plus_from_bomber < max_plys_x)
                        {
                            // Grid Y+1 is Up, as in CanMove.
                            _direction = Direction.Up;

                            if (this.CanMove(_direction, this.GridPosition, out x_new, out y_new, out next_cell))
                            {
                                canContinueMove = true;
                                direction = _direction;
                                old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                old_grid_position = this.GridPosition;
                                old_position = ConvertUnits.ToSimUnits(old_position);

                                new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_new, (int)this.GridPosition.Y + y_new).Position;
                                new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                                new_position = ConvertUnits.ToSimUnits(new_position);
                            }
                        }
                        else
                        if (new Vector2(GridPosition.X, GridPosition.Y - 1) == BomberSprite.GridPosition && BomberSprite.objectState == ObjectState.Live && x_plus_from_bomber < max_plys_x)
                        {
                            _direction = Direction.Down;

                            if (this.CanMove(_direction, this.GridPosition, out x_new, out y_new, out next_cell))
                            {
                                canContinueMove = true;
                                direction = _direction;
                                old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                old_grid_position = this.GridPosition;
                                old_position = ConvertUnits.ToSimUnits(old_position);

                                new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_new, (int)this.GridPosition.Y + y_new).Position;
                                new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                                new_position = ConvertUnits.ToSimUnits(new_position);
                            }
                        }
                        else
                        if (zombie_wait)
                        {
                            // Bats pick a new non-reversing direction about 20% of the time, and
                            // otherwise keep flying straight. When blocked, they retry in any
                            // direction, and after ten blocked tries stay where they are.
                            int x_plus_from_bomber_notGo = r.Next(0, 101);
                            if (x_plus_from_bomber_notGo < max_plys_x)
                            {
                                _direction = random_direction(true);
                            }

                            // CanMoveMouse lets bats cross Box and Stone cells, though Error and
                            // Bomb cells still stop them.
                            if (this.CanMoveMouse(_direction, this.GridPosition, out x_new, out y_new, out next_cell))
                            {
                                canContinueMove = true;
                                direction = _direction;
                                old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                old_grid_position = this.GridPosition;
                                old_position = ConvertUnits.ToSimUnits(old_position);

                                new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_new, (int)this.GridPosition.Y + y_new).Position;
                                new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                                new_position = ConvertUnits.ToSimUnits(new_position);
                            }
                            else if (counter < 10)
                            {
                                counter++;
                                canContinueMove = false;
                                _direction = random_direction();
                            }
                            else
                            {
                                // Giving up: start and target are both set to the current cell and
                                // the direction is flipped.
                                canContinueMove = true;
                                direction = reverse_direction();
                                new_position = old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                new_grid_position = old_grid_position = this.GridPosition;
                                new_position = old_position = ConvertUnits.ToSimUnits(old_position);
                            }
                        }
                        else
                        if (zombie_throught_two_blocks_and_wait_too)
                        {
                            // Blue zombie: first tries a normal one-cell step straight on.
                            if (this.CanMove(_direction, this.GridPosition, out x_new, out y_new, out next_cell))
                            {
                                canContinueMove = true;
                                direction = _direction;
                                old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                old_grid_position = this.GridPosition;
                                old_position = ConvertUnits.ToSimUnits(old_position);

                                new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_new, (int)this.GridPosition.Y + y_new).Position;
                                new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                                new_position = ConvertUnits.ToSimUnits(new_position);
                            }
                            else if (this.CanMoveThroughtTwoCells(_direction, this.GridPosition, out x_new, out y_new, out next_cell))
                            {
                                // Tunnel: the zombie halts and starts sinking (GoUnderground),
                                // with the target two cells ahead. Update teleports it there when
                                // the sinking frames end, and Monster_Move keeps it still
                                // meanwhile because it is no longer Live.
                                Body.LinearVelocity = new Vector2(0, 0);
                                objectState = ObjectState.GoUnderground;

                                canContinueMove = true;
                                direction = _direction;
                                old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                old_grid_position = this.GridPosition;
                                old_position = ConvertUnits.ToSimUnits(old_position);

                                new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_new, (int)this.GridPosition.Y + y_new).Position;
                                new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                                new_position = ConvertUnits.ToSimUnits(new_position);
                            }
                            else
                            {
                                // Neither works, so a random direction that does not reverse is
                                // tried. It is set on the monster even before it is known to be
                                // free.
                                direction = _direction = random_direction(true);

                                if (this.CanMove(_direction, this.GridPosition, out x_new, out y_new, out next_cell))
                                {
                                    canContinueMove = true;
                                    direction = _direction;
                                    old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                    old_grid_position = this.GridPosition;
                                    old_position = ConvertUnits.ToSimUnits(old_position);

                                    new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_new, (int)this.GridPosition.Y + y_new).Position;
                                    new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                                    new_position = ConvertUnits.ToSimUnits(new_position);
                                }
                                else if (counter < 10)
                                {
                                    counter++;
                                    _direction = random_direction();
                                }
                                else
                                {
                                    canContinueMove = true;
                                    direction = reverse_direction();
                                    new_position = old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                    new_grid_position = old_grid_position = this.GridPosition;
                                    new_position = old_position = ConvertUnits.ToSimUnits(old_position);
                                }
                            }
                        }
                        else
                        {
                            // Other monsters step straight on if they can; otherwise they retry
                            // random directions, and reversing is allowed.
                            if (this.CanMove(_direction, this.GridPosition, out x_new, out y_new, out next_cell))
                            {
                                canContinueMove = true;
                                direction = _direction;
                                old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                old_grid_position = this.GridPosition;
                                old_position = ConvertUnits.ToSimUnits(old_position);

                                new_position = Grid.GetElementByIndex((int)this.GridPosition.X + x_new, (int)this.GridPosition.Y + y_new).Position;
                                new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                                new_position = ConvertUnits.ToSimUnits(new_position);
                            }
                            else if (counter < 10)
                            {
                                counter++;
                                _direction = random_direction();
                            }
                            else
                            {
                                canContinueMove = true;
                                direction = reverse_direction();
                                new_position = old_position = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y).Position;
                                new_grid_position = old_grid_position = this.GridPosition;
                                new_position = old_position = ConvertUnits.ToSimUnits(old_position);
                            }
                        }                     
                    }
                }
                else
                {
                    this.Body.LinearVelocity = new Vector2(0, 0);
                }                
            }

            /// <summary>
            /// Случайное направление
            /// </summary>
            /// <returns></returns>
            private Direction random_direction(bool prohibitReverseDirection)   // Если запрещено движение в противоположном направлении
            {
                // Draws 0–3 with equal chance for Left, Right, Up or Down. With
                // prohibitReverseDirection, a draw that reverses the current direction is drawn
                // again by recursion. Heading Left, the result is never Right and each of the
                // other three comes up one time in three. Stop has no reverse, so it restricts
                // nothing.
                int r2 = r.Next(0, 4);
                Direction direction = Direction.Left;
                switch (r2)
                {
                    case 0:
                        direction = Direction.Left;
                        break;
                    case 1:
                        direction = Direction.Right;
                        break;
                    case 2:
                        direction = Direction.Up;
                        break;
                    case 3:
                        direction = Direction.Down;
                        break;
                }

                if (prohibitReverseDirection)
                {
                    switch (this.direction)     // Текущее направление 
                    {
                        case Direction.Left:
                            if (direction == Direction.Right)    // И ранд направление = оборотному
                            {
                                // Each redraw has a one-in-four chance of hitting the reverse
                                // again, so about 4/3 draws are needed on average.
                                direction = random_direction(true);  // Генери по вызову - определим. 
                            }
                            break;
                        case Direction.Right:
                            if (direction == Direction.Left)
                            {
                                direction = random_direction(true);
                            }
                            break;
                        case Direction.Up:
                            if (direction == Direction.Down)
                            {
                                direction = random_direction(true);
                            }
                            break;
                        case Direction.Down:
                            if (direction == Direction.Up)
                            {
                                direction = random_direction(true);
                            }
                            break;
                    }                
                }

                return direction;
            }

            /// <summary>
            /// random_direction with prohibit - false
            /// </summary>
            /// <returns></returns>
            private Direction random_direction()
            {
                return random_direction(false);
            }


            /// <summary>
            /// Для бомбы - противоположное напрвление
            /// </summary>
            /// <returns></returns>
            private Direction reverse_direction()
            {
                // Turns back a monster that touches a bomb, and sets the flipped direction when a
                // blocked monster gives up.
                return reverse_direction(this.direction);
            }
            private Direction reverse_direction(Direction _direction)
            {
                switch (_direction)
                {
                    case Direction.Up:
                        return Direction.Down;
                    case Direction.Down:
                        return Direction.Up;
                    case Direction.Left:
                        return Direction.Right;
                    case Direction.Right:
                        return Direction.Left;
                }
                // Stop, and any other value, maps to Stop.
                return Direction.Stop;
            }


            /// <summary>
            /// Updates physic engines. 
            /// </summary>
            public void Update_Engine()
            {
                // Turns the planned step into velocity on each update. For the player: while short
                // of the target it holds the other axis on the lane and sets full speed. Once at
                // or past the target it commits GridPosition, snaps the body there, and either
                // keeps going or stops, as passingBomberPosition decides. Monsters and bombs are
                // handled by Monster_Move and Bomb_Move.
                switch (spriteType)
                {
                    case SpriteType.Bomber:
                        // Speed is read on every update, so a speed pickup takes effect on the
                        // next frame, even in the middle of a step.
                        float BomberSpeed = GamePredefinitions.BomberSpeedCurrent; // Текущий скоро. далее с учетом того разреш. ли выход цента объекта или ниет
                     
                        switch (this.direction)
                        {
                            case Direction.Up:                            
                                                                       
                                if (this.Body.Position.Y >= new_position.Y)
                                {                          
                                   
                                    // Pinning X to the target keeps the player centred in its
                                    // column while it moves along Y.
                                    this.Body.Position = new Vector2(new_position.X, this.Body.Position.Y);
                                    
                                    Body.LinearVelocity = new Vector2(0, -BomberSpeed);
                                }
                                else
                                {                                   
                                   
                                    if (passingBomberPosition)
                                    {                                       
                                        Body.LinearVelocity = new Vector2(0, -BomberSpeed);
                                    }
                                    else
                                    {                                       
                                        Body.LinearVelocity = new Vector2(0, 0);
                                    }
                                    
                                    GridPosition = new_grid_position;
                                    this.Body.Position = new_position;

                                    direction = passingBomberPosition ? Direction.Up : Direction.Stop;
                                }
                                break;
                            case Direction.Down:
                                if (this.Body.Position.Y <= new_position.Y)
                                {                                    
                                    this.Body.Position = new Vector2(new_position.X, this.Body.Position.Y);
                              
                                    Body.LinearVelocity = new Vector2(0, BomberSpeed);
                                }
                                else
                                {                                   
                                    if (passingBomberPosition)
                                    {                                       
                                        Body.LinearVelocity = new Vector2(0, BomberSpeed);
                                    }
                                    else 
                                    {                                       
                                        Body.LinearVelocity = new Vector2(0, 0);
                                    }
                                    
                                    GridPosition = new_grid_position;
                                    this.Body.Position = new_position;
                                    direction = passingBomberPosition ? Direction.Down : Direction.Stop;
                                }
                                break;
                            case Direction.Right:
                                // Right uses a strict comparison, so a body exactly on the target
                                // X counts as arrived. Up, Down and Left keep moving on an exact
                                // match and arrive one update later.
                                if (this.Body.Position.X < new_position.X)
                                {
                                    this.Body.Position = new Vector2(this.Body.Position.X, new_position.Y);
                                    
                                    Body.LinearVelocity = new Vector2(BomberSpeed, 0);
                                }
                                else
                                {                                 

                                    if (passingBomberPosition)
                                    {                                       
                                        Body.LinearVelocity = new Vector2(BomberSpeed, 0);
                                    }
                                    else
                                    {                           
                                        Body.LinearVelocity = new Vector2(0, 0);
                                    }
                                    
                                    GridPosition = new_grid_position;
                                    this.Body.Position = new_position;
                                    direction = passingBomberPosition ? Direction.Right : Direction.Stop;
                                }
                                break;
                            case Direction.Left:
                                if (this.Body.Position.X >= new_position.X)
                                {
                                    this.Body.Position = new Vector2(this.Body.Position.X, new_position.Y);
                                   
                                    Body.LinearVelocity = new Vector2(-BomberSpeed, 0);
                                }
                                else
                                {
                                   
                                   
                                    if (passingBomberPosition)
                                    {                                       
                                        Body.LinearVelocity = new Vector2(-BomberSpeed, 0);
                                    }
                                    else
                                    {                                        
                                        Body.LinearVelocity = new Vector2(0, 0);
                                    }
                                    GridPosition = new_grid_position;
                                    this.Body.Position = new_position;
                                   
                                    direction = passingBomberPosition ? Direction.Left : Direction.Stop;
                                }
                                break;
                        }
                        break;
                    case SpriteType.Zombie_Violet:
                        // Monster speed is the player's base speed times a factor for each kind;
                        // coffin forms move like their plain kind.
                        Monster_Move(GamePredefinitions.BomberSpeedBase * GamePredefinitions.MonsterSpeed_VioletKoef);
                        break;
                    case SpriteType.Zombie_Violet_Grob:
                        Monster_Move(GamePredefinitions.BomberSpeedBase * GamePredefinitions.MonsterSpeed_VioletKoef);
                        break;
                    case SpriteType.Zombie_Blue:
                        Monster_Move(GamePredefinitions.BomberSpeedBase * GamePredefinitions.MonsterSpeed_BlueKoef);
                        break;
                    case SpriteType.Zombie_Blue_Grob:
                        Monster_Move(GamePredefinitions.BomberSpeedBase * GamePredefinitions.MonsterSpeed_BlueKoef);
                        break;
                    case SpriteType.Zombie_Green:
                        Monster_Move(GamePredefinitions.BomberSpeedBase * GamePredefinitions.MonsterSpeed_GreenKoef);
                        break;
                    case SpriteType.Zombie_Green_Grob:
                        Monster_Move(GamePredefinitions.BomberSpeedBase * GamePredefinitions.MonsterSpeed_GreenKoef);
                        break;
                    case SpriteType.Skull:
                        Monster_Move(GamePredefinitions.BomberSpeedBase * GamePredefinitions.MonsterSpeed_SkeletonKoef);
                        break;
                    case SpriteType.Bat:
                        Monster_Move(GamePredefinitions.BomberSpeedBase * GamePredefinitions.MonsterSpeed_BatKoef);
                        break;
                    case SpriteType.Bomb:
                        // A sliding bomb moves at twice the base speed.
                        Bomb_Move(GamePredefinitions.BomberSpeedBase * 2.0f);
                        break;
                }
            }

            /// <summary>
            /// While live - not more than 1 cell...
            /// </summary>
            /// <param name="monster_speed"></param>
            private void Monster_Move(float monster_speed)
            {
                // Same step pattern as the player, but on arrival MonsterNewPos plans the next
                // step straight away, so a Live monster keeps walking from cell to cell. Any other
                // state, such as dying, breaking a coffin or tunnelling, holds the body still.
                if (this.objectState == ObjectState.Live)
                {
                    switch (this.direction)
                    {                      
                        case Direction.Up:
                            if (this.Body.Position.Y >= new_position.Y)
                            {
                                this.Body.Position = new Vector2(new_position.X, this.Body.Position.Y);
                                this.Body.LinearVelocity = new Vector2(0, -monster_speed);
                            }
                            else
                            {
                                GridPosition = new_grid_position;
                                Body.Position = new_position;
                                this.MonsterNewPos();
                            }
                            break;
                        case Direction.Down:
                            if (this.Body.Position.Y <= new_position.Y)
                            {
                                this.Body.Position = new Vector2(new_position.X, this.Body.Position.Y);
                                this.Body.LinearVelocity = new Vector2(0, +monster_speed);
                            }
                            else
                            {
                                 GridPosition = new_grid_position;
                                 Body.Position = new_position;
                                this.MonsterNewPos();
                            }
                            
                            break;
                        case Direction.Right:
                            if (this.Body.Position.X < new_position.X)
                            {
                                this.Body.Position = new Vector2(this.Body.Position.X, new_position.Y);
                                this.Body.LinearVelocity = new Vector2(+monster_speed, 0);
                            }
                            else
                            {
                                GridPosition = new_grid_position;
                                Body.Position = new_position;
                                this.MonsterNewPos();
                            }
                            break;
                        case Direction.Left:
                            if (this.Body.Position.X >= new_position.X )
                            {
                                this.Body.Position = new Vector2(this.Body.Position.X, new_position.Y);
                                this.Body.LinearVelocity = new Vector2(-monster_speed, 0);
                            }
                            else
                            {
                                GridPosition = new_grid_position;
                                Body.Position = new_position;
                                this.MonsterNewPos();
                            }
                            break;
                            case Direction.Stop:
                            // Stop halts the body without planning a new step.
                            this.Body.LinearVelocity = new Vector2(0, 0);
                            break;
                    }
                }
                else
                {
                    this.Body.LinearVelocity = new Vector2(0, 0);
                }
            }
            
            private void Bomb_Move(float bomb_speed)
            {
                // Moves a sliding bomb; only a Live bomb moves. All four directions compare
                // strictly against the target. On arrival the bomb slides on through BombNewPos,
                // unless a monster has set bomba_move_only_to_next_cell, in which case it stops.
                if (this.objectState == ObjectState.Live)
                {
                    switch (this.direction)
                    {                      
                        case Direction.Up:
                            if (this.Body.Position.Y > new_position.Y)
                            {
                                this.Body.Position = new Vector2(new_position.X, this.Body.Position.Y);
                                this.Body.LinearVelocity = new Vector2(0, -bomb_speed);
                            }
                            else
                            {
                                GridPosition = new_grid_position;
                                Body.Position = new_position;
                                {
                                    // BombNewPos continues in the same direction, and when the way
                                    // is blocked it halts the body.
                                    if (!this.bomba_move_only_to_next_cell)
                                    {
                                        this.BombNewPos(this.direction);                                    
                                    }
                                    else
                                    {
                                        // Up, Down and Left leave the grid update to the Stop
                                        // branch on the next update, where the flag is still set.
                                        this.direction = Direction.Stop;
                                    }
                                }
                            }
                            break;
                        case Direction.Down:
                            if (this.Body.Position.Y < new_position.Y)
                            {
                                this.Body.Position = new Vector2(new_position.X, this.Body.Position.Y);
                                this.Body.LinearVelocity = new Vector2(0, +bomb_speed);
                            }
                            else
                            {
                                GridPosition = new_grid_position;
                                Body.Position = new_position;
                                {
                                    if (!this.bomba_move_only_to_next_cell)
                                    {
                                        this.BombNewPos(this.direction);                                    
                                    }
                                    else
                                    {
                                        this.direction = Direction.Stop;
                                    }
                                }
                            }                            
                            break;
                        case Direction.Right:
                            if (this.Body.Position.X < new_position.X)
                            {
                                this.Body.Position = new Vector2(this.Body.Position.X, new_position.Y);
                                this.Body.LinearVelocity = new Vector2(+bomb_speed, 0);
                            }
                            else
                            {
                                GridPosition = new_grid_position;
                                Body.Position = new_position;
                                {
                                    if (!this.bomba_move_only_to_next_cell)
                                    {
                                        this.BombNewPos(this.direction);                                    
                                    }
                                    else
                                    {
                                        this.direction = Direction.Stop;

                                        // When a right push ends, the cell it left is set to None
                                        // and the cell it stops in stays marked as Bomb.
                                        Grid.GridStruct block1 = Grid.GetElementByIndex((int)old_grid_position.X, (int)old_grid_position.Y);
                                        block1.CellType = Grid.CellType.None;

                                        Grid.GridStruct block2 = Grid.GetElementByIndex((int)new_grid_position.X, (int)new_grid_position.Y);
                                        block2.CellType = Grid.CellType.Bomb;
                                    }
                                }
                            }
                            break;
                        case Direction.Left:
                            if (this.Body.Position.X > new_position.X)
                            {
                                this.Body.Position = new Vector2(this.Body.Position.X, new_position.Y);
                                this.Body.LinearVelocity = new Vector2(-bomb_speed, 0);
                            }
                            else
                            {                                
                                GridPosition = new_grid_position;
                                Body.Position = new_position;
                                {
                                    if (!this.bomba_move_only_to_next_cell)
                                    {
                                        this.BombNewPos(this.direction);                                    
                                    }
                                    else
                                    {
                                        this.direction = Direction.Stop;
                                    }
                                }
                               
                            }
                            break;
                            // Finishes a stop caused by a monster. It snaps the bomb onto its
                            // target, clears the flag, marks the start cell None and the target
                            // cell Bomb. A zero vector counts as unset, so position (0,0) and grid
                            // cell (0,0) are never written here.
                            case Direction.Stop:
                            this.Body.LinearVelocity = new Vector2(0, 0); // Телу оставили 
                            if (bomba_move_only_to_next_cell)
                            {
                                if (new_position != new Vector2(0,0))
                                {
                                    this.Body.Position = new_position;  
                                }

                                this.bomba_move_only_to_next_cell = false;
                                

                                if (old_grid_position != new Vector2(0,0))
                                {
                                    Grid.GridStruct block1 = Grid.GetElementByIndex((int)old_grid_position.X, (int)old_grid_position.Y);
                                    block1.CellType = Grid.CellType.None;
                                }

                                if (new_grid_position != new Vector2(0,0))
                                {
                                    Grid.GridStruct block2 = Grid.GetElementByIndex((int)new_grid_position.X, (int)new_grid_position.Y);
                                    block2.CellType = Grid.CellType.Bomb;
                                }
                            }
                            
                            break;
                    }
                }
            }


            /// <summary>
            /// Plans the next step of a sliding bomb using walker rules, so boxes, stones, other
            /// bombs and Error cells stop it. When the way is free, the current cell is marked None
            /// and the next cell Bomb before the bomb gets there. When blocked, the body is halted
            /// and the cell in old_grid_position is marked None.
            /// </summary>
            public void BombNewPos(Direction tmp_direction)
            {
                int x_new, y_new;
                Grid.GridStruct next_cell;


                if (CanMove(tmp_direction, this.GridPosition, out x_new, out y_new, out next_cell))
                {                    
                    {
                        this.direction = tmp_direction;
                        Grid.GridStruct block = Grid.GetElementByIndex((int)this.GridPosition.X, (int)this.GridPosition.Y);
                        block.CellType = Grid.CellType.None;
                        old_position = block.Position;
                        old_grid_position = this.GridPosition;
                        old_position = ConvertUnits.ToSimUnits(old_position);

                        new_position = next_cell.Position;
                        next_cell.CellType = Grid.CellType.Bomb;

                        new_grid_position = new Vector2(this.GridPosition.X + x_new, this.GridPosition.Y + y_new);
                        new_position = ConvertUnits.ToSimUnits(new_position);
                    }
                }
                else
                {
                    this.Body.LinearVelocity = new Vector2(0, 0);
                    Grid.GridStruct block = Grid.GetElementByIndex((int)this.old_grid_position.X, (int)this.old_grid_position.Y);
                    
                    block.CellType = Grid.CellType.None;
                }
            }

            private void StandartFrameCounter(GameTime gameTime)
            {
                // Loops through every texture in order and wraps to 0 after the last. With 5
                // textures the frames run 0→1→2→3→4→0.
                timeForFrameElapsed += gameTime.ElapsedGameTime.Milliseconds;
                if (timeForFrameElapsed > timeForFrame)
                {
                    timeForFrameElapsed = 0;
                    if (currentFrame < Textures.Count-1)
                    {
                        currentFrame++;
                    }
                    else
                    {
                        currentFrame = 0;
                    }
                }
                
            }

          
            public Texture2D Texture
            {
                get
                {
                    // Main frame. Every range that the type's branch in Update uses must lie
                    // inside Textures.
                    return Textures[currentFrame];
                }
            }

            public Texture2D TextureAdditional
            {
                get
                {
                    Texture2D returned = null;

                    // -1 means no overlay and null is returned, so drawing code has to accept
                    // null. Coffin zombies also hide their overlay while timer is above 0.
                    if (currentFrameAdditional < 0)
                    {
                        return returned;
                    }

                    // Every type other than the three coffin kinds returns its overlay at once.
                    switch (this.spriteType)
                    {
                        case SpriteType.Zombie_Blue_Grob:
                            if (timer > 0)
                            {
                                return returned;
                            }
                            break;
                        case SpriteType.Zombie_Green_Grob:
                            if (timer > 0)
                            {
                                return returned;
                            }
                            break;
                        case SpriteType.Zombie_Violet_Grob:
                            if (timer > 0)
                            {
                                return returned;
                            }
                            break;
                        default:
                            return Textures[currentFrameAdditional];
                    }

                    return Textures[currentFrameAdditional];
                }
            }

            public Vector2 OriginAddiotional
            {
                get
                {
                    // Overlay pivot. For a box with content, the pivot is moved back by fractions
                    // of the first frame: a 64×64 frame gives (32 − 64/3.45, 32 − 64/3.2) ≈ (13.4,
                    // 12) for most contents. Coffin overlays move forward by fractions of frame
                    // 48's size, and gas by half of frame 1's height. Everything else, or no
                    // overlay, uses Origin.
                    if (this.currentFrameAdditional != -1)
                    {
                        if (boxInsideType != BoxInsideType.None)
                        {
                            switch (this.boxInsideType)
                            {
                                case BoxInsideType.Skull_Tablet:
                                    return new Vector2(Origin.X - Textures[0].Width / 5f, Origin.Y - Textures[0].Height / 4.1f);
                                case BoxInsideType.Skull:
                                    return new Vector2(Origin.X - Textures[0].Width / 3.45f, Origin.Y - Textures[0].Height / 3.8f);
                                default:
                                    return new Vector2(Origin.X - Textures[0].Width / 3.45f, Origin.Y - Textures[0].Height / 3.2f);
                            }
                        }
                        else
                        {
                            switch (this.spriteType)
                            {
                                case SpriteType.Zombie_Blue_Grob:
                                    return new Vector2(Origin.X + Textures[48].Width / 3.9f, Origin.Y + Textures[48].Height / 4f);
                                case SpriteType.Zombie_Green_Grob:
                                    return new Vector2(Origin.X + Textures[48].Width / 3.9f, Origin.Y + Textures[48].Height / 4f);
                                case SpriteType.Zombie_Violet_Grob:
                                    return new Vector2(Origin.X + Textures[48].Width / 3.9f, Origin.Y + Textures[48].Height / 4f);
                                case SpriteType.Gas:
                                    return new Vector2(Origin.X, Origin.Y + Textures[1].Height / 2f);
                            }
                        }
                    }

                    return Origin;
                }
            }

            public Microsoft.Xna.Framework.Color ColorAdditional
            {
                get
                {
                    // Always opaque white; the switch on boxInsideType returns the same colour in
                    // every case.
                    Microsoft.Xna.Framework.Color zeroColor = Microsoft.Xna.Framework.Color.FromNonPremultiplied(255, 255, 255, 255);

                    switch (this.boxInsideType)
                    {
                        case BoxInsideType.None:
                            return zeroColor;
                    }

                    return zeroColor;
                }
            }

            public Vector2 TargetGridPosition
            {
                get
                {
                    // During a step this is the cell being entered; after arrival it equals
                    // GridPosition.
                    return this.new_grid_position;
                }
            }
      
            /// <summary>
            /// Interface for communication.
            /// </summary>
            public interface IBomber
            {
                /// <summary>
                /// Create monster by position
                /// </summary>
                /// <returns></returns>
                void CreateNewMonster(Vector2 GridPosition, string direct, SpriteType spriteType,List<int> collisionBodyID);
                /// <summary>
                 /// collectio for collision busble
                 /// </summary>
                 /// <returns></returns>
                 AnimatedSprite getBomberSprite();
                 /// <summary>
                 /// Blow Up The Bomb
                 /// </summary>
                 /// <param name="_GridPosition">Grid Position</param>
                 /// <returns>Nothing.</returns>
                 void BlowUpTheBomb(Vector2 _GridPosition, int blowID);
                 /// <summary>
                 /// Create bonus bu position
                 /// </summary>
                 /// <param name="_GridPosition">Grid Position</param>
                 /// <param name="_SpriteType">Sourte type</param>
                 /// <returns>Nothing</returns>
                 void CreateBonus(Vector2 _GridPosition,SpriteType _SpriteType,List<int> collisionBodyID);

                 /// <summary>
                 /// Create Gas Hatch
                 /// </summary>
                 /// <param name="_GridPosition"></param>
                 void CreateGasHatch(Vector2 _GridPosition);
                 /// <summary>
                 /// Create Exit Hatch
                 /// </summary>
                 /// <param name="_GridPosition"></param>
                 void CreateExitHatch(Vector2 _GridPosition);

                 /// <summary>
                 /// Load Next Level
                 /// </summary>
                 void LoadNextLevel();

                 /// <summary>
                 /// Called with a box's content when a blast hits the box, and with Exit when the
                 /// key is picked up or the monster count reaches zero.
                 /// </summary>
                 void DrawBonusHint(BoxInsideType boxInsideType);
            }
        }
    
}
