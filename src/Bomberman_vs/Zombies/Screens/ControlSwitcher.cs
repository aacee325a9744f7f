/*
 * Runs the control-settings screen, where the player picks a movement control (slide, large stick
 * or small stick) and toggles control_righttoLeft. Update reads only the first touch and maps it
 * to one of four screen regions. While the finger moves inside a region, that option is shown as
 * pressed; on release, the choice is written into Consts.Settings and saved at once. Draw layers
 * idle, selected and pressed images from that state. Accept returns to the game or the pause
 * screen and calls the owner's LoadStick so the new control takes effect.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using SoundSwitcherClass;
using ButtonListClass;

namespace Bomberman_vs.Zombies.Screens
{
    public class ControlSwitcher
    {
        #region Interfaces
        /// <summary>
        /// Callback supplied through the constructor. LoadStick runs right after Accept saves the
        /// settings, so the owner can rebuild its control from the new Consts.Settings values.
        /// </summary>
        public interface Icontrol
        {
            void LoadStick();
        }
        private Icontrol iControl = null;
        public ControlSwitcher(Icontrol iControl)
        {
            this.iControl = iControl;
        }
        #endregion

        Texture2D bg;

        /// <summary>
        /// Each option has an idle image (_0), a pressed image (_1) and, for the three controls, a
        /// selected image (_on). Its bool is true only while a moving finger is inside that
        /// option's region.
        /// </summary>
        Texture2D change_location_0, change_location_1,change_location_on;
        bool change_location = false;

        Texture2D slide_control_0,slide_control_1, slide_control_on;
        bool slide_control = false;

        Texture2D large_control_0,large_control_1, large_control_on;
        bool large_control = false;

        Texture2D small_control_0,small_control_1, small_control_on;
        bool small_control = false;

        Texture2D control_sample_left, control_sample_right;

        /// <summary>
        /// Each control's idle, selected and pressed images share one position, so the layers line
        /// up exactly in Draw.
        /// </summary>
        Vector2 small_pos = new Vector2(520.Tw(), 225.Th());
        Vector2 large_pos = new Vector2(200.Tw(), 260.Th());
        Vector2 slide_pos = new Vector2(600.Tw(), 50.Th());

        public void LoadContent()
        {
            bg = Consts.Content.Load<Texture2D>("control/control_bg");

            ButtonList.Add("control/control_accept_0", "control/control_accept_1", "Control_Accept", new Vector2(630.Tw(), 385.Th()));

            #region Texture
            bg = Consts.Content.Load<Texture2D>("control/control_bg");

            change_location_0 = Consts.Content.Load<Texture2D>("control/control_change_0");
            change_location_1 = Consts.Content.Load<Texture2D>("control/control_change_1");

            slide_control_0 = Consts.Content.Load<Texture2D>("control/control_slide_off");
            slide_control_1 = Consts.Content.Load<Texture2D>("control/control_slide_on_1");
            slide_control_on = Consts.Content.Load<Texture2D>("control/control_slide_on_o");

            large_control_0 = Consts.Content.Load<Texture2D>("control/control_joystick_l_off");
            large_control_1 = Consts.Content.Load<Texture2D>("control/control_joystick_l_on_1");
            large_control_on = Consts.Content.Load<Texture2D>("control/control_joystick_l_on_0");

            small_control_0 = Consts.Content.Load<Texture2D>("control/control_joystick_s_off");
            small_control_1 = Consts.Content.Load<Texture2D>("control/control_joystick_s_on_1");
            small_control_on = Consts.Content.Load<Texture2D>("control/control_joystick_s_on_0");

            control_sample_left = Consts.Content.Load<Texture2D>("control/control_change_example_left");
            control_sample_right = Consts.Content.Load<Texture2D>("control/control_change_example_right");

            #endregion
        }
        public void Update()
        {
            // Only the first touch point is examined; any other fingers are ignored.
            if (Consts.TouchCollection.Count > 0)
            {
                var touch = Consts.TouchCollection[0];
                var pos = Consts.TouchCollection[0].Position;
                // Top-left region. The pressed highlight is set only on Moved, so a tap without
                // movement shows no highlight but still takes effect on release.
                if (pos.X < 310.Tw() && pos.Y < 250.Th())
                {
                    if (touch.State == TouchLocationState.Moved)
                    {
                        change_location = true;
                        small_control = false;
                        large_control = false;
                        slide_control = false;
                    }
                    if (touch.State == TouchLocationState.Released)
                    {
                        SoundSwitcher.playEffect("Click");
                        change_location = false;
                        // The value is flipped rather than set, so each release here swaps sides.
                        // It is saved immediately, without waiting for Accept.
                        Consts.Settings.control_righttoLeft = !Consts.Settings.control_righttoLeft;
                        JSON_Helper.Settings.Save(Consts.Settings);
                    }
                }
                // Top-right region selects Slide.
                if (pos.X > 310.Tw() && pos.Y < 250.Th())
                {
                    if (touch.State == TouchLocationState.Moved)
                    {
                        slide_control = true;
                        small_control = false;
                        large_control = false;
                        change_location = false;
                    }
                    if (touch.State == TouchLocationState.Released)
                    {
                        SoundSwitcher.playEffect("Click");
                        slide_control = false;
                        Consts.Settings.control_type = JSON_Helper.StickType.Slide;
                        JSON_Helper.Settings.Save(Consts.Settings);
                    }
                }
                // Bottom-left region selects Large. Its X limit is 390 rather than 310, so the
                // bottom row splits at a different point from the top row.
                if (pos.X < 390.Tw() && pos.Y > 250.Th())
                {
                    if (touch.State == TouchLocationState.Moved)
                    {
                        large_control = true;
                        small_control = false;
                        slide_control = false;
                        change_location = false;
                    }
                    if (touch.State == TouchLocationState.Released)
                    {
                        SoundSwitcher.playEffect("Click");
                        large_control = false;
                        Consts.Settings.control_type = JSON_Helper.StickType.Large;
                        JSON_Helper.Settings.Save(Consts.Settings);
                    }
                }
                // Bottom-right region selects Small. Unlike the others it has a lower Y bound of
                // 380, so touches at the height of the Accept button (placed at 385) do not select
                // Small.
                if (pos.X > 390.Tw() && pos.Y > 250.Th() && pos.Y < 380.Th())
                {
                    if (touch.State == TouchLocationState.Moved)
                    {
                        small_control = true;
                        large_control = false;
                        slide_control = false;
                        change_location = false;
                    }
                    if (touch.State == TouchLocationState.Released)
                    {
                        SoundSwitcher.playEffect("Click");
                        small_control = false;
                        Consts.Settings.control_type = JSON_Helper.StickType.Small;
                        JSON_Helper.Settings.Save(Consts.Settings);
                    }
                }
                else
                {
                    // Only Small's pressed flag is cleared when the touch is outside its region.
                    // The other flags stay set until another region sees movement or their own
                    // release.
                    small_control = false;
                }

                // Accept works only once a control type is chosen. It is polled inside the touch
                // branch, so only in frames with at least one touch.
                if (Consts.Settings.control_type != JSON_Helper.StickType.None)
                {
                    if (ButtonList.ReleasedButton("Control_Accept", true))
                    {
                        SoundSwitcher.playEffect("Click");
                        // Returns to whichever game screen opened this one, saving again before
                        // LoadStick so the stick is built from stored values. In any other
                        // GameState the press does nothing.
                        switch (Consts.GameState)
                        {
                            case GameState.Control_Pause: Consts.GameState = GameState.Game_Pause; JSON_Helper.Settings.Save(Consts.Settings); iControl.LoadStick(); break;
                            case GameState.Control_Game: Consts.GameState = GameState.Game; JSON_Helper.Settings.Save(Consts.Settings); iControl.LoadStick(); break;
                        }
                    }
                }
            }
        }

        public void Draw()
        {
            Consts.SpriteBatch.Draw(bg, Vector2.Zero, Color.White);

            if (Consts.Settings.control_righttoLeft == false)
                Consts.SpriteBatch.Draw(control_sample_left, new Vector2(35.Tw(), 120.Th()), Color.White);
            else
                Consts.SpriteBatch.Draw(control_sample_right, new Vector2(35.Tw(), 120.Th()), Color.White);

            if (!change_location)
                Consts.SpriteBatch.Draw(change_location_0, new Vector2(65.Tw(), 10.Th()), Color.White);
            else
                Consts.SpriteBatch.Draw(change_location_1, new Vector2(65.Tw(), 10.Th()), Color.White);

            // Draw order builds each option's look: idle images for options not being pressed,
            // then the selected image of the saved type, then pressed images on top. Example: with
            // Large saved and a finger moving over Small, Large shows its selected image and Small
            // shows its pressed image in place of its idle one.
            if (!large_control) Consts.SpriteBatch.Draw(large_control_0, large_pos, Color.White);
            if (!small_control) Consts.SpriteBatch.Draw(small_control_0, small_pos, Color.White);
            if (!slide_control) Consts.SpriteBatch.Draw(slide_control_0, slide_pos, Color.White);

            switch (Consts.Settings.control_type)
            {
                case JSON_Helper.StickType.Large:
                    Consts.SpriteBatch.Draw(large_control_on, large_pos, Color.White);
                    break;
                case JSON_Helper.StickType.Small:
                    Consts.SpriteBatch.Draw(small_control_on, small_pos, Color.White);
                    break;
                case JSON_Helper.StickType.Slide:
                    Consts.SpriteBatch.Draw(slide_control_on, slide_pos, Color.White);
                    break;
            }

            if (large_control) Consts.SpriteBatch.Draw(large_control_1, large_pos, Color.White);
            if (small_control) Consts.SpriteBatch.Draw(small_control_1, small_pos, Color.White);
            if (slide_control) Consts.SpriteBatch.Draw(slide_control_1, slide_pos, Color.White);

            // With no type chosen, Accept is drawn at alpha 100 of 255 in both states, matching
            // Update, which ignores it.
            if (Consts.Settings.control_type != JSON_Helper.StickType.None)
                ButtonList.Draw("Control_Accept");
            else
                ButtonList.Draw("Control_Accept", Color.FromNonPremultiplied(255, 255, 255, 100), Color.FromNonPremultiplied(255, 255, 255, 100));
        }
    }
}
