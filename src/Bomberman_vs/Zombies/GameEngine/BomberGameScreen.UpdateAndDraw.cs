/*
 * Runs the game screen's per-frame update and drawing. Update branches on the global game state.
 * In active play it handles the step sound and background music, the bomb buttons, touch gestures
 * for camera control and slide-stick steering, gas contacts that kill the bomber, and the update
 * and removal of the three animated sprite lists. A local was_clicked flag records control input
 * so that stick touches don't pan the camera, and so the idle timer restarts; once that timer runs
 * out, the camera snaps back to tracking the bomber. Pause and win states drive menu buttons and
 * screen transitions, with the state change deferred to a ChangeScreenWasFinished handler. Draw
 * renders the sprites through the camera view, then the stick arrow, buttons, info panel and a
 * state-dependent overlay, while the GetAnimatedSprite overloads fill in default physics settings.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.GamerServices;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using FarseerPhysics.SamplesFramework;
using Bomberman_vs.Zombies.Screens;

using PM;

namespace Bomberman_vs.Zombies.GameEngine
{
    public partial class BomberGameScreen : PhysicsGameScreen, AnimatedSprite.IBomber
    {
        /// <summary>
        /// Per-frame screen logic, driven entirely by Consts.GameState. A control_type of None means
        /// no stick has been chosen yet, so the player is sent to the control screen first and
        /// Small is stored so this redirect fires only once.
        /// </summary>
        public override void Update()
        {
            if (Consts.Settings.control_type == JSON_Helper.StickType.None)
            {
                Consts.GameState = GameState.Control_Game;
                Consts.Settings.control_type = JSON_Helper.StickType.Small;
            }

            switch (Consts.GameState)
            {
                case GameState.Game:

                    #region Sound

                    // The step sound is requested with true for any direction other than Stop and
                    // with false otherwise. This runs on every Game frame, not only when the
                    // bomber starts or stops.
                    if (BomberSprite != null)
                    {
                        if (BomberSprite.direction != Direction.Stop)
                        {
                            SoundSwitcherClass.SoundSwitcher.playSound("Step", true);                             
                        }
                        else
                        {
                            SoundSwitcherClass.SoundSwitcher.playSound("Step", false); 
                        }
                    }

                    // Only frames shorter than 50 ms advance the music timer. A 16 ms frame adds
                    // 16, but a 120 ms hitch (after loading or a pause, for example) adds 0, so
                    // one long frame can't jump the timer past its interval.
                    music_timer_elapsed += Consts.GameTime.ElapsedGameTime.Milliseconds < 50 ? Consts.GameTime.ElapsedGameTime.Milliseconds : 0;
                    // There are three music cases: no monsters stops every background track, 1 to
                    // 19 monsters plays a random Back_ track every 30000 ms, and 20 or more plays
                    // LotMonsters every 90000 ms.
                    if (BomberGameScreen.GamePredefinitions.Monsters_Count > 0) // если есть монстры
                        if (BomberGameScreen.GamePredefinitions.Monsters_Count < 20) 
                        {
                            // The interval is reassigned on every frame, not once, so it follows
                            // the monster count across the 20 boundary. Both branches share one
                            // elapsed counter.
                            music_timer = 30000;
                            if (music_timer_elapsed > music_timer)
                            {
                                music_timer_elapsed = 0;
                                // rand.Next(0, 5) yields 0 to 4, which maps one-to-one onto the
                                // five Back_ tracks, so the default case can't occur.
                                switch (rand.Next(0, 5))
                                {
                                    case 0:
                                        SoundSwitcherClass.SoundSwitcher.playSound("Back_1", true);
                                        break;
                                    case 1:
                                        SoundSwitcherClass.SoundSwitcher.playSound("Back_2", true);
                                        break;
                                    case 2:
                                        SoundSwitcherClass.SoundSwitcher.playSound("Back_3", true);
                                        break;
                                    case 3:
                                        SoundSwitcherClass.SoundSwitcher.playSound("Back_4", true);
                                        break;
                                    case 4:
                                        SoundSwitcherClass.SoundSwitcher.playSound("Back_5", true);
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // With 20 or more monsters, a single track repeats on the longer 90000
                            // ms interval instead of the random choice.
                            music_timer = 90000;
                            if (music_timer_elapsed > music_timer)
                            {
                                music_timer_elapsed = 0;
                                SoundSwitcherClass.SoundSwitcher.playSound("LotMonsters", true);
                            }
                        }
                    else
                    {
                        // The elapsed counter keeps growing while there are no monsters. If
                        // monsters appear once it already exceeds the interval, a track starts on
                        // the very next frame.
                        SoundSwitcherClass.SoundSwitcher.playSound("Back_1", false);
                        SoundSwitcherClass.SoundSwitcher.playSound("Back_2", false);
                        SoundSwitcherClass.SoundSwitcher.playSound("Back_3", false);
                        SoundSwitcherClass.SoundSwitcher.playSound("Back_4", false);
                        SoundSwitcherClass.SoundSwitcher.playSound("Back_5", false);
                        SoundSwitcherClass.SoundSwitcher.playSound("LotMonsters", false);
                    }
                    #endregion 

                    // was_clicked is true when the player is using a control this frame (moving a
                    // bomb button, the stick, or a touch in the stick area). It blocks drag and
                    // pinch from panning the camera in non-Slide modes and restarts the camera
                    // idle timer.
                    bool was_clicked = false;

                    #region Sticks
                    if(ButtonListClass.ButtonList.MovedButton("Bomb_Put_Right"))
                        was_clicked = true;

                    if (ButtonListClass.ButtonList.MovedButton("Bomb_Put_Left"))
                        was_clicked = true;

                    // The stick counts only when both leftX and leftY are non-zero, so a purely
                    // horizontal or purely vertical stick value doesn't set the flag.
                    if (leftX != 0 && leftY != 0)
                        was_clicked = true;

                    /*toush property*/
                    if (Consts.TouchCollection.Count > 0)
                    {
                        // A moving touch in the bottom-left quarter of the screen counts as stick
                        // use. For example, on an 800x480 screen that means X < 400 and Y > 240.
                        foreach (TouchLocation tl in Consts.TouchCollection)
                        {
                            if (tl.State == TouchLocationState.Moved && 
                                tl.Position.X < Consts.tw / 2f && tl.Position.Y > Consts.th / 2f)
                            {
                                was_clicked = true;
                            }
                        }
                    }
                    /*toush property*/

                    if (!Consts.Settings.control_righttoLeft) // определяемся какую кнопку использовать для поджига 
                    {
                        // The blow button detonates every bomb in anim_map_objects at once. Each
                        // bomb is flagged for deletion and then passed to BlowUpTheBomb with its
                        // grid cell and body id. This only happens when
                        // GamePredefinitions.Bomb_With_Button is on.
                        if (ButtonListClass.ButtonList.ReleasedButton("Bomb_Blow_Right", true))
                            if (GamePredefinitions.Bomb_With_Button)
                                for (int i = 0; i < anim_map_objects.Count; i++)
                                    if (anim_map_objects[i].spriteType == SpriteType.Bomb)
                                    {
                                        anim_map_objects[i].DeleteCurrent = true;
                                        BlowUpTheBomb(anim_map_objects[i].GridPosition, anim_map_objects[i].Body.BodyId);
                                    }


                        // The bomb goes on the cell the bomber is heading to. A TargetGridPosition
                        // of (0,0) is treated as "no target", so the current GridPosition is used
                        // instead.
                        if (ButtonListClass.ButtonList.ReleasedButton("Bomb_Put_Right", true))
                            PlantTheBomb(BomberSprite.TargetGridPosition == new Vector2(0, 0) ? BomberSprite.GridPosition : BomberSprite.TargetGridPosition);
                    }
                    else
                    {
                        if (ButtonListClass.ButtonList.ReleasedButton("Bomb_Blow_Left", true))
                            if (GamePredefinitions.Bomb_With_Button)
                                for (int i = 0; i < anim_map_objects.Count; i++)
                                    if (anim_map_objects[i].spriteType == SpriteType.Bomb)
                                    {
                                        anim_map_objects[i].DeleteCurrent = true;
                                        BlowUpTheBomb(anim_map_objects[i].GridPosition, anim_map_objects[i].Body.BodyId);
                                    }

                        if (ButtonListClass.ButtonList.ReleasedButton("Bomb_Put_Left", true))
                            PlantTheBomb(BomberSprite.TargetGridPosition == new Vector2(0, 0) ? BomberSprite.GridPosition : BomberSprite.TargetGridPosition);
                    }
                    /*Logic of sliding stik */
                    if (Consts.Settings.control_type == JSON_Helper.StickType.Slide)
                    {
                        // In Slide mode the last swiped direction is reapplied on every frame, so
                        // the bomber keeps moving until a tap sets Stop.
                        BomberSprite.StartMove(_stick_direction);
                    }
                    /*logic of sliding stick*/
                    #region Toush Point
                    /*Toush point moving*/
                    while (TouchPanel.IsGestureAvailable)
                    {
                        // All queued gestures are read in one frame. Each one is handled
                        // independently but they share was_clicked, so a camera drag handled
                        // earlier in the loop blocks later drags in the same frame in non-Slide
                        // modes.
                        GestureSample gs = TouchPanel.ReadGesture();
                        bool toushToMove = true;
                        switch (gs.GestureType)
                        {
                            case GestureType.FreeDrag:

                                // Outside Slide mode, a drag that happens while a control is in
                                // use is ignored so that the stick touch doesn't also scroll the
                                // map. In Slide mode FreeDrag always moves the camera.
                                if (Consts.Settings.control_type != JSON_Helper.StickType.Slide) {  if (was_clicked) toushToMove = false; }

                                if (toushToMove)
                                {
                                    cameraMoveTimerElapsed = cameraMoveTimer + 1;
                                    was_clicked = true;
                                    // The delta is negated and divided by 50, so the map follows
                                    // the finger and a 100-pixel drag moves the camera by 2 units.
                                    Camera.MoveCamera(new Vector2(-gs.Delta.X / 50, -gs.Delta.Y / 50));
                                }

                                break;

                            case GestureType.Pinch:

                                if (Consts.Settings.control_type != JSON_Helper.StickType.Slide) { if (was_clicked) toushToMove = false; }

                                if (toushToMove)
                                {
                                    // Subtracting each finger's delta gives its previous position.
                                    // The zoom factor is the new finger spread divided by the old
                                    // one.
                                    Vector2 firstP = gs.Position - gs.Delta;
                                    Vector2 secondP = gs.Position2 - gs.Delta2;

                                    float newZoom = Vector2.Distance(gs.Position, gs.Position2);
                                    float prevZoom = Vector2.Distance(firstP, secondP);
                                    // For example, fingers that were 100 apart and are now 150
                                    // apart give z = 1.5, so a zoom of 1.0 becomes 1.5 before
                                    // clamping. If the fingers were at the same point previously,
                                    // prevZoom is 0.
                                    float z = newZoom / prevZoom;

                                    // Zoom is clamped on every pinch, so it stays within
                                    // CameraZoomMin and CameraZoomMax however fast the pinch is.
                                    Camera.Zoom = MathHelper.Clamp(Camera.Zoom * z, GamePredefinitions.CameraZoomMin, GamePredefinitions.CameraZoomMax);


                                    // The camera bounds are inset by half a screen divided by the
                                    // zoom, so the view edge stops at the map edge. For example,
                                    // with tw = 800 and Zoom = 2 the inset is 400 / 2 = 200, so
                                    // MinPosition.X = LeftUpPointOfMap.X + 200.
                                    Camera.MinPosition = new Vector2(LeftUpPointOfMap.X + ((Consts.tw / 2f) * (1 / Camera.Zoom)), LeftUpPointOfMap.Y + ((Consts.th / 2f) * (1 / Camera.Zoom)));
                                    Camera.MaxPosition = new Vector2(RightDownPointOfMap.X - ((Consts.tw / 2f) * (1 / Camera.Zoom)), RightDownPointOfMap.Y - ((Consts.th / 2f) * (1 / Camera.Zoom)));

                                    Camera.MoveCamera(new Vector2(0, 0));
                                }

                                break;

                            case GestureType.VerticalDrag:

                                if (Consts.Settings.control_type == JSON_Helper.StickType.Slide)
                                {
                                    // In Slide mode a vertical swipe steers only when it moves
                                    // more than 5 units in one sample, so small jitter is ignored.
                                    // Down is positive Y.
                                    if (gs.Delta.Y > 5)
                                    {
                                        _stick_direction = Direction.Down;
                                        BomberSprite.StartMove(_stick_direction);
                                    }
                                    else if (gs.Delta.Y < -5)
                                    {
                                        _stick_direction = Direction.Up;
                                        BomberSprite.StartMove(_stick_direction);
                                    }
                                }
                                else
                                {
                                    if (was_clicked) toushToMove = false;

                                    if (toushToMove)
                                    {
                                        cameraMoveTimerElapsed = cameraMoveTimer + 1;
                                        was_clicked = true;
                                        Camera.MoveCamera(new Vector2(-gs.Delta.X / 50, -gs.Delta.Y / 50));
                                    }
                                }                                

                                break;

                            case GestureType.HorizontalDrag:

                                if (Consts.Settings.control_type == JSON_Helper.StickType.Slide)
                                {
                                    // Horizontal swipes have no threshold. Any non-zero X delta
                                    // steers left or right, and a zero delta leaves the direction
                                    // unchanged.
                                    if (gs.Delta.X < 0)
                                    {
                                        // Only horizontal swipes set passingBomberPosition, so
                                        // the bomber walks on through cell centres.
                                        BomberSprite.passingBomberPosition = true;
                                        _stick_direction = Direction.Left;
                                        BomberSprite.StartMove(_stick_direction);
                                    }
                                    else if (gs.Delta.X > 0)
                                    {
                                        BomberSprite.passingBomberPosition = true;
                                        _stick_direction = Direction.Right;
                                        BomberSprite.StartMove(_stick_direction);
                                    }
                                }
                                else
                                {

                                    if (was_clicked) toushToMove = false;

                                    if (toushToMove)
                                    {
                                        cameraMoveTimerElapsed = cameraMoveTimer + 1;
                                        was_clicked = true;
                                        Camera.MoveCamera(new Vector2(-gs.Delta.X / 50, -gs.Delta.Y / 50));
                                    }
                                }

                                break;


                            // A tap is the only gesture that stops the bomber in Slide mode.
                            // Outside Slide mode taps are ignored here.
                            case GestureType.Tap:

                                if (Consts.Settings.control_type == JSON_Helper.StickType.Slide)
                                {
                                    _stick_direction = Direction.Stop;
                                    BomberSprite.StartMove(_stick_direction);
                                }

                                break;

                        }

                    }
                    /*Toush point moving*/
                    #endregion

                    if (was_clicked)
                        cameraMoveTimerElapsed = 0;
                    else
                        cameraMoveTimerElapsed += Consts.GameTime.ElapsedGameTime.Milliseconds;

                    // The camera goes back to following the bomber only after cameraMoveTimer ms
                    // with no control input and no camera gesture, because any such input resets
                    // the counter to 0 above. The zoom is reclamped and the bounds are recomputed
                    // for the current zoom before tracking resumes.
                    if (cameraMoveTimerElapsed > cameraMoveTimer)
                    {
                        Camera.TrackingBody = BomberSprite.Body;
                        Camera.EnableTracking = true;
                        Camera.Zoom = MathHelper.Clamp(Camera.Zoom, GamePredefinitions.CameraZoomMin, GamePredefinitions.CameraZoomMax);
                        Camera.MinPosition = new Vector2(LeftUpPointOfMap.X + ((Consts.tw / 2f) * (1 / Camera.Zoom)), LeftUpPointOfMap.Y + ((Consts.th / 2f) * (1 / Camera.Zoom)));
                        Camera.MaxPosition = new Vector2(RightDownPointOfMap.X - ((Consts.tw / 2f) * (1 / Camera.Zoom)), RightDownPointOfMap.Y - ((Consts.th / 2f) * (1 / Camera.Zoom)));
                        Camera.Position = Camera.Position;
                    }
                    #endregion
                    // The base update runs after input is processed and before the gas check, so
                    // the contact list read next is the one left by the base update.
                    base.Update();

                    #region Gas Events


                    // Every contact in the physics world is checked in both fixture orders,
                    // because Farseer gives no guarantee about whether the gas or the bomber is
                    // FixtureA. The casts assume every body's UserData is an AnimatedSprite.
                    foreach (Contact item in World.ContactList)
                    {
                        AnimatedSprite a = (AnimatedSprite)item.FixtureA.Body.UserData;
                        AnimatedSprite b = (AnimatedSprite)item.FixtureB.Body.UserData;



                        // Gas kills only while its additional animation frame is between 1 and 15,
                        // only on a touching contact, and only if the bomber is neither in GodMode
                        // nor already dead. That last condition keeps KillBomber from firing again
                        // on a bomber that is already dying.
                        if (a.spriteType == SpriteType.Gas && b.spriteType == SpriteType.Bomber && 
                            b.objectState != ObjectState.GodMode && b.objectState != ObjectState.Death &&
                            item.IsTouching() && a.currentFrameAdditional > 0 && a.currentFrameAdditional < 16)
                        {
                            GamePredefinitions.KillBomber();
                            SoundSwitcherClass.SoundSwitcher.playSound("Bomber_death_bomb", true);
                            // The contact is flagged for filtering after the kill, so Farseer
                            // re-evaluates it on its next step.
                            item.FlagForFiltering();
                        }

                        if (b.spriteType == SpriteType.Gas && a.spriteType == SpriteType.Bomber &&
                            a.objectState != ObjectState.GodMode && a.objectState != ObjectState.Death
                            && item.IsTouching() && b.currentFrameAdditional > 0 && b.currentFrameAdditional < 16)
                        {
                            GamePredefinitions.KillBomber();
                            SoundSwitcherClass.SoundSwitcher.playSound("Bomber_death_bomb", true);
                            item.FlagForFiltering();
                        }


                    }
                    #endregion

                    #region Animated objects update
                    //Update Collection List
                    try
                    {
                        // At most one deleted sprite per list is removed per frame. The loop
                        // breaks after a removal, so the sprites after it skip their Update this
                        // frame and any other deleted sprites wait for later frames. The body is
                        // disposed before the sprite leaves the list.
                        for (int i = 0; i < anim_border_grid.Count; i++)
                        {
                            if (anim_border_grid[i].DeleteCurrent)
                            {
                                anim_border_grid[i].Body.Dispose();
                                anim_border_grid.Remove(anim_border_grid[i]);
                                break;
                            }
                            anim_border_grid[i].Update(Consts.GameTime);
                        }
                    }
                    catch (Exception e) { throw new Exception(e.Message, e.InnerException); }
                    try
                    {
                        for (int i = 0; i < anim_map_objects.Count; i++)
                        {
                            if (anim_map_objects[i].DeleteCurrent)
                            {
                                anim_map_objects[i].Body.Dispose();
                                anim_map_objects.Remove(anim_map_objects[i]);
                                break;
                            }
                            anim_map_objects[i].Update(Consts.GameTime);
                        }
                    }
                    catch (Exception e) { throw new Exception(e.Message, e.InnerException); }
                    try
                    {
                        for (int i = 0; i < anim_monsters.Count; i++)
                        {
                            if (anim_monsters[i].DeleteCurrent)
                            {
                                anim_monsters[i].Body.Dispose();
                                anim_monsters.Remove(anim_monsters[i]);
                                break;
                            }
                            anim_monsters[i].Update(Consts.GameTime);
                        }
                    }
                    catch (Exception e) { throw new Exception(e.Message, e.InnerException); }
                    #endregion
                    #region Transparent box
                    // TransparentBoxes is a timed effect. Frame milliseconds accumulate until they
                    // pass TransparentElapsedMax, and then the flag turns off and the counter
                    // resets for the next time it is enabled.
                    if (GamePredefinitions.TransparentBoxes)
                    {
                        GamePredefinitions.TransparentElapsed += Consts.GameTime.ElapsedGameTime.Milliseconds;
                        if (GamePredefinitions.TransparentElapsed > GamePredefinitions.TransparentElapsedMax)
                        {
                            GamePredefinitions.TransparentBoxes = false;
                            GamePredefinitions.TransparentElapsed = 0;
                        }
                    }
                    #endregion
                    // Pausing switches the state and pauses all sounds. The return ends Update for
                    // this frame.
                    if (ButtonListClass.ButtonList.ReleasedButton("Game_Pause", true))
                    {
                        SoundSwitcherClass.SoundSwitcher.playEffect("Click");
                        Consts.GameState = GameState.Game_Pause;
                        SoundSwitcherClass.SoundSwitcher.AllSoundsPause();
                        return;
                    }
                    break;
                
                case GameState.Game_Pause:
                    
                    // While the promo banner is showing, touches go only to it and no pause button
                    // is processed.
                    if (Consts.pm.showBanner)
                    {
                        Consts.pm.Touches(Consts.TouchCollection);
                        break;
                    }

                    // Resuming unpauses the sounds and reloads the stick, because Pause_Control
                    // may have changed the control settings while paused.
                    if (ButtonListClass.ButtonList.ReleasedButton("Pause_Resume", true))
                    {
                        SoundSwitcherClass.SoundSwitcher.playEffect("Click");
                        Consts.GameState = GameState.Game;
                        SoundSwitcherClass.SoundSwitcher.AllSoundsUnPause();
                        LoadStick();
                    }
                    // Save, Load, Control and Main don't switch state right away. ChangeScreen
                    // starts a transition, and the state change runs in a ChangeScreenWasFinished
                    // handler once it completes. Save and Load also set the loader screen's mode
                    // first.
                    if (ButtonListClass.ButtonList.ReleasedButton("Pause_Save", true))
                    {
                        SoundSwitcherClass.SoundSwitcher.playEffect("Click");
                        Consts.ChangeScreen();
                        Consts.ChangeScreenWasFinished += new Consts.ChangeScreenFinished(() => { ibomberscreen.ChangeLoaderState(LoaderScreen.State.Save); Consts.GameState = GameState.Game_Save; });
                    }
                    if (ButtonListClass.ButtonList.ReleasedButton("Pause_Load", true))
                    {
                        SoundSwitcherClass.SoundSwitcher.playEffect("Click");
                        Consts.ChangeScreen();
                        Consts.ChangeScreenWasFinished += new Consts.ChangeScreenFinished(() => { ibomberscreen.ChangeLoaderState(LoaderScreen.State.Load); Consts.GameState = GameState.Game_Load; });
                    }
                    if (ButtonListClass.ButtonList.ReleasedButton("Pause_Control", true))
                    {
                        SoundSwitcherClass.SoundSwitcher.playEffect("Click");
                        Consts.ChangeScreen();
                        Consts.ChangeScreenWasFinished += new Consts.ChangeScreenFinished(() => { Consts.GameState = GameState.Control_Pause; });
                    }

                    // Only the button for the current sound state is checked, matching the one
                    // Draw shows. The new switcher value is copied into Settings.sound_switcher in
                    // both directions.
                    if (SoundSwitcherClass.SoundSwitcher.Switcher)
                    {
                        if (ButtonListClass.ButtonList.ReleasedButton("Pause_Sound_On"))
                        {
                            SoundSwitcherClass.SoundSwitcher.playEffect("Click");
                            // Turning sound off also pauses all sounds that are playing. Turning
                            // it back on doesn't unpause them here.
                            SoundSwitcherClass.SoundSwitcher.ChangeSwitcher(false, false);
                            SoundSwitcherClass.SoundSwitcher.AllSoundsPause();
                            Consts.Settings.sound_switcher = SoundSwitcherClass.SoundSwitcher.Switcher;
                        }
                    }
                    else
                    {
                        if (ButtonListClass.ButtonList.ReleasedButton("Pause_Sound_Off", true))
                        {
                            SoundSwitcherClass.SoundSwitcher.playEffect("Click");
                            SoundSwitcherClass.SoundSwitcher.ChangeSwitcher(true, false);
                            Consts.Settings.sound_switcher = SoundSwitcherClass.SoundSwitcher.Switcher;
                        }
                    }

                    if (ButtonListClass.ButtonList.ReleasedButton("Pause_Main", true)) { 
                        SoundSwitcherClass.SoundSwitcher.playEffect("Click");
                        // If the promo layer takes the touch, leaving for the main menu waits
                        // until the promo is closed (either event leads to pm_PromoWasClosed).
                        // Otherwise the transition to Menu_Main starts immediately.
                        if (Consts.pm.Touches(Consts.TouchCollection))
                        {
                            Consts.pm.PromoWasClosed += pm_PromoWasClosed;
                            Consts.pm.PromoWasClosedAndGoToBrowser += pm_PromoWasClosed;
                        }
                        else
                        {
                            Consts.ChangeScreen();
                            Consts.ChangeScreenWasFinished += new Consts.ChangeScreenFinished(() => { Consts.GameState = GameState.Menu_Main; });
                        }
                    }

                    break;

                case GameState.Game_Win:

                    // win_scale grows by 0.03 per frame. Starting from 0, it takes about 34 frames
                    // to reach 1, and the next frame loads the next level.
                    if (win_scale < 1)
                    {
                        win_scale += 0.03f;
                    }
                    else
                    {
                        // The state is set to Game_LoadingNextLevel before LoadNextLevel is
                        // called, so the win case doesn't run again and Draw keeps showing the win
                        // image while loading.
                        Consts.GameState = GameState.Game_LoadingNextLevel;
                        LoadNextLevel();
                    }

                    break;
            }
                        
        }


        /// <summary>
        /// Handles both promo-closed events. It unsubscribes from both first, so it runs only once
        /// per Pause_Main press even if both events fire, and then starts the transition to the
        /// main menu.
        /// </summary>
        void pm_PromoWasClosed()
        {
            Consts.pm.PromoWasClosed -= pm_PromoWasClosed;
            Consts.pm.PromoWasClosedAndGoToBrowser -= pm_PromoWasClosed;
            Consts.ChangeScreen();
            Consts.ChangeScreenWasFinished += new Consts.ChangeScreenFinished(() => { Consts.GameState = GameState.Menu_Main; });
        }
        
        /// <summary>
        /// Draws the world layers, then the HUD and overlays. In Deferred sort mode sprites appear
        /// in call order, so later draws cover earlier ones.
        /// </summary>
        public override void Draw()
        {
            // The batch uses Camera.View as its transform, so the physics positions converted to
            // display units land on screen according to the camera's pan and zoom.
            Consts.SpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Camera.View);

            // Every sprite is drawn twice at its body position and rotation: the main texture in
            // white, then the optional additional texture tinted with ColorAdditional around its
            // own origin.
            foreach (AnimatedSprite item in anim_border_grid)
            {
                Consts.SpriteBatch.Draw(item.Texture,ConvertUnits.ToDisplayUnits(item.Body.Position),null, Color.White, item.Body.Rotation, item.Origin,1f, SpriteEffects.None, 0f);

                if (item.TextureAdditional != null)
                {
                    Consts.SpriteBatch.Draw(item.TextureAdditional, ConvertUnits.ToDisplayUnits(item.Body.Position), null, item.ColorAdditional, item.Body.Rotation, item.OriginAddiotional, 1f, SpriteEffects.None, 0f);
                }
            }


            foreach (AnimatedSprite item in anim_map_objects)
            {
                Consts.SpriteBatch.Draw(item.Texture, ConvertUnits.ToDisplayUnits(item.Body.Position), null, Color.White, item.Body.Rotation, item.Origin, 1f, SpriteEffects.None, 0f);

                if (item.TextureAdditional != null)
                {
                    Consts.SpriteBatch.Draw(item.TextureAdditional, ConvertUnits.ToDisplayUnits(item.Body.Position), null, item.ColorAdditional, item.Body.Rotation, item.OriginAddiotional, 1f, SpriteEffects.None, 0f);
                }
            }

            foreach (AnimatedSprite item in anim_monsters)
            {
                // Sprites of type Bomber are skipped in the monster list so that BomberSprite is
                // drawn only once, after this loop.
                if (item.spriteType != SpriteType.Bomber) {

                    Consts.SpriteBatch.Draw(item.Texture,
                                        ConvertUnits.ToDisplayUnits(item.Body.Position),
                                        null, Color.White, item.Body.Rotation,
                                        item.Origin,
                                        1f, SpriteEffects.None, 0f);

                    if (item.TextureAdditional != null)
                    {
                        Consts.SpriteBatch.Draw(item.TextureAdditional,
                                          ConvertUnits.ToDisplayUnits(item.Body.Position),
                                          null, item.ColorAdditional, item.Body.Rotation,
                                          item.OriginAddiotional,
                                          1f, SpriteEffects.None, 0f);
                    }
                }
            }


            // The bomber is drawn after all three lists, so it appears on top of map objects and
            // monsters.
            Consts.SpriteBatch.Draw(BomberSprite.Texture, ConvertUnits.ToDisplayUnits(BomberSprite.Body.Position),
                    null, Color.White, BomberSprite.Body.Rotation,
                    BomberSprite.Origin,
                    1f, SpriteEffects.None, 0f);

            if (BomberSprite.TextureAdditional != null)
            {
                Consts.SpriteBatch.Draw(BomberSprite.TextureAdditional, ConvertUnits.ToDisplayUnits(BomberSprite.Body.Position),
                            null, BomberSprite.ColorAdditional, BomberSprite.Body.Rotation,
                            BomberSprite.OriginAddiotional,
                            1f, SpriteEffects.None, 0f);
            }
           
            base.Draw();

            #region Stick
            // The direction arrow appears only for non-Slide sticks and only while
            // passingBomberPosition is set. It sits on the stick's side of the screen, given by
            // control_righttoLeft.
            if (Consts.Settings.control_type != JSON_Helper.StickType.Slide)
                if (BomberSprite.passingBomberPosition)
                {
                    Vector2 pos = new Vector2();
                    if (!Consts.Settings.control_righttoLeft)
                    {
                        // The coordinates 100,390 and 700,390 are in a reference resolution and
                        // are scaled to the current screen by the Extenstios helpers.
                        pos = new Vector2(Extenstios.ToOtherResolutionTw(100), Extenstios.ToOtherResolutionTh(390));

                    }
                    else
                    {
                        pos = new Vector2(Extenstios.ToOtherResolutionTw(700), Extenstios.ToOtherResolutionTh(390));
                        
                    }
                    // The arrow texture is drawn unrotated for Up and turned 90 degrees clockwise
                    // for Right, 180 for Down and 270 for Left. It is drawn at alpha 150 of 255,
                    // about 59% opacity. Stop draws nothing.
                    switch (_stick_direction)
                    {
                        case Direction.Up:
                            Consts.SpriteBatch.Draw(
                                stick_dir, pos, null,
                                Color.FromNonPremultiplied(255, 255, 255, 150),
                                0f,
                                new Vector2(stick_dir.Width / 2f, stick_dir.Height / 2f),
                                1.0f, SpriteEffects.None, 0f
                                );
                            break;
                        case Direction.Down:
                            Consts.SpriteBatch.Draw(
                                stick_dir, pos, null,
                                Color.FromNonPremultiplied(255, 255, 255, 150),
                                MathHelper.ToRadians(180),
                                new Vector2(stick_dir.Width / 2f, stick_dir.Height / 2f),
                                1.0f, SpriteEffects.None, 0f
                                );
                            break;
                        case Direction.Left:
                            Consts.SpriteBatch.Draw(
                                stick_dir, pos, null,
                                Color.FromNonPremultiplied(255, 255, 255, 150),
                                MathHelper.ToRadians(270),
                                new Vector2(stick_dir.Width / 2f, stick_dir.Height / 2f),
                                1.0f, SpriteEffects.None, 0f
                                );
                            break;
                        case Direction.Right:
                            Consts.SpriteBatch.Draw(
                                stick_dir, pos, null,
                                Color.FromNonPremultiplied(255, 255, 255, 150),
                                MathHelper.ToRadians(90),
                                new Vector2(stick_dir.Width / 2f, stick_dir.Height / 2f),
                                1.0f, SpriteEffects.None, 0f
                                );
                            break;
                    }
                }
            #endregion
            #region Buttons


            // The pause button is always drawn. The Put and Blow buttons follow the same
            // control_righttoLeft choice as Update, and Blow appears only when bombs are detonated
            // by button.
            ButtonListClass.ButtonList.Draw("Game_Pause");
            if (!Consts.Settings.control_righttoLeft)
            {
                ButtonListClass.ButtonList.Draw("Bomb_Put_Right");
                if (GamePredefinitions.Bomb_With_Button)
                    ButtonListClass.ButtonList.Draw("Bomb_Blow_Right");
            }
            else
            {
                ButtonListClass.ButtonList.Draw("Bomb_Put_Left");
                if (GamePredefinitions.Bomb_With_Button)
                    ButtonListClass.ButtonList.Draw("Bomb_Blow_Left");
            }
            #endregion

            infoPanel.DrawPanel(Consts.SpriteBatch, Consts.GameTime);
            // The overlay is chosen by game state after the world, HUD and info panel are drawn,
            // so pause and win screens cover everything below them.
            switch (Consts.GameState)
                
            {
                case GameState.Game_Pause:

                    Consts.SpriteBatch.Draw(pause_menu.bg, Vector2.Zero, Color.White);

                    ButtonListClass.ButtonList.Draw("Pause_Resume");
                    ButtonListClass.ButtonList.Draw("Pause_Save");
                    ButtonListClass.ButtonList.Draw("Pause_Load");
                    ButtonListClass.ButtonList.Draw("Pause_Control");
                    if (SoundSwitcherClass.SoundSwitcher.Switcher)
                        ButtonListClass.ButtonList.Draw("Pause_Sound_On");
                    else
                        ButtonListClass.ButtonList.Draw("Pause_Sound_Off");
                    ButtonListClass.ButtonList.Draw("Pause_Main");
                    
                    break;

                case GameState.Game_Win:

                    // The win image is centred on screen and scaled by win_scale, so it grows
                    // while Update raises the scale. It stays at full size in
                    // Game_LoadingNextLevel.
                    Consts.SpriteBatch.Draw(win,
                        new Vector2(Consts.tw / 2f, Consts.th / 2f),
                        null, Color.White , 0,
                        new Vector2(win.Width / 2f, win.Height / 2f),
                         win_scale, SpriteEffects.None, 0);
                    break;

                case GameState.Game_LoadingNextLevel:

                    Consts.SpriteBatch.Draw(win,
                        new Vector2(Consts.tw / 2f, Consts.th / 2f),
                        null, Color.White, 0,
                        new Vector2(win.Width / 2f, win.Height / 2f),
                         win_scale, SpriteEffects.None, 0);
                    break;
            }


            // The promo layer is drawn last, above every overlay.
            Consts.pm.Draw(Consts.SpriteBatch);

        }

        /// <summary>
        /// The text is drawn twice, black first and yellow one pixel down and right, so the black
        /// copy shows as a shadow edge. DrawText is then cleared.
        /// </summary>
        private void DrawScoreText(int x, int y, string text)
        {
            Consts.SpriteBatch.DrawString(spriteFont, text, new Vector2(x, y), Color.Black, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);
            Consts.SpriteBatch.DrawString(spriteFont, text, new Vector2(x + 1, y + 1), Color.Yellow, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);
            DrawText = "";
        }


        /// <summary>
        /// The shortest overload creates a static sensor body and passes the rest on to the next
        /// overload.
        /// </summary>
        private AnimatedSprite GetAnimatedSprite(SpriteType spriteType, Texture2D physicTexture, List<Texture2D> displayTexture, Vector2 bodyPosition)
        {
            return GetAnimatedSprite(spriteType, physicTexture, displayTexture, bodyPosition, BodyType.Static, true);
        }

        private AnimatedSprite GetAnimatedSprite(SpriteType spriteType, Texture2D physicTexture, List<Texture2D> displayTexture, Vector2 bodyPosition, BodyType bodyType, bool isSensor)
        {
            // Sets the defaults of zero density, zero restitution, category Cat1 and collision
            // with no category.
            return GetAnimatedSprite(spriteType, physicTexture, displayTexture, bodyPosition, bodyType, isSensor, 0, 0, Category.Cat1, Category.None);
        }

        private AnimatedSprite GetAnimatedSprite(SpriteType spriteType, Texture2D physicTexture, List<Texture2D> displayTexture,
            Vector2 bodyPosition, BodyType bodyType, bool isSensor, float density, float restitution,
            Category CollisionCategory, Category CollideWith)
        {
            // Inserts "none" as the boxInsideType and forwards to the overload that takes an extra
            // Vector2, passing zero for it.
            return GetAnimatedSprite(spriteType, physicTexture, displayTexture,
            bodyPosition, bodyType, "none", isSensor, density, restitution,
            new Vector2(0,0),
            CollisionCategory, CollideWith);
        }

        private AnimatedSprite GetAnimatedSprite(SpriteType spriteType, Texture2D physicTexture, List<Texture2D> displayTexture,
            Vector2 bodyPosition, BodyType bodyType, string boxInsideType, bool isSensor, float density, float restitution,
           Category CollisionCategory, Category CollideWith)
        {
            // Uses the given boxInsideType and forwards to the same fuller overload, also with a
            // zero Vector2.
            return GetAnimatedSprite(spriteType, physicTexture, displayTexture,
            bodyPosition, bodyType, boxInsideType, isSensor, density, restitution,
            new Vector2(0, 0),
            CollisionCategory, CollideWith);
        }


    }
}
