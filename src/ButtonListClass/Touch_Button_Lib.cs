/*
 * Keeps a static registry of named on-screen touch buttons, each with a pressed and an unpressed
 * texture, and answers per-frame questions about whether a touch has pressed, moved over or been
 * released on a button. Before any Add, query or Draw, the caller must assign Content,
 * touchCollection and spriteBatch; the queries read whatever touch snapshot touchCollection
 * currently holds. Query methods set a button's buttonState to true, and Draw shows the pressed
 * texture for that state and then clears it. So the queries must run before Draw in each frame for
 * the pressed image to appear. MovedButton records a touch Id that a later ReleasedButton call can
 * match even when the release happens outside the button.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace ButtonListClass
{
    /// <summary>
    /// Holds one button's textures, screen position, hit-area margins and per-frame pressed flag;
    /// it is only created and changed through ButtonList.
    /// </summary>
    class Button
    {
        /// <summary>
        /// The pressed texture's Width and Height set the base size of the hit area in every query,
        /// not the unpressed one.
        /// </summary>
        public Texture2D pressed, unpressed;
        public bool buttonState;
        public string buttonName;
        public Vector2 position;
        /// <summary>
        /// Only written by the nine-argument Add and by ResetTmpVector; the other Add overloads
        /// leave it at Vector2.Zero.
        /// </summary>
        public Vector2 tmp_position;
        /// <summary>
        /// Id of the last touch that MovedButton saw inside the area; it is 0 until MovedButton
        /// first matches.
        /// </summary>
        public int touchNumber;
        /// <summary>
        /// Pixels added to the hit area beyond the pressed texture on each side; negative values
        /// shrink it.
        /// </summary>
        public int extraWidthLeft, extraWidthRight, extraHeightUp, extraHeightDown;
    }

    public static class ButtonList
    {
        /// <summary>
        /// Names are kept unique by Add, so lookups by name find at most one button unless entries
        /// are added another way.
        /// </summary>
        static List<Button> buttons = new List<Button>();
        public static ContentManager Content;
        /// <summary>
        /// A per-frame snapshot that the caller must refresh; queries in the same frame all see the
        /// same touches.
        /// </summary>
        public static TouchCollection touchCollection;
        public static SpriteBatch spriteBatch;

        /// <summary>
        /// Creates a button with zero hit-area margins, replacing any existing button of the same
        /// name.
        /// </summary>
        public static void Add(string path2UnpressedTexture, string path2PressedTexture, string buttonName, Vector2 position)
        {
            try
            {
                Button newButton = new Button();
                newButton.buttonName = buttonName;
                // Both textures are loaded before the old button is removed, so a failed load
                // leaves any earlier button with this name in place.
                newButton.pressed = Content.Load<Texture2D>(path2PressedTexture);
                newButton.unpressed = Content.Load<Texture2D>(path2UnpressedTexture);
                newButton.buttonState = false;
                newButton.position = position;
                newButton.extraWidthLeft = 0;
                newButton.extraWidthRight = 0;
                newButton.extraHeightUp = 0;
                newButton.extraHeightDown = 0;
                // Removing inside the foreach is safe only because the loop breaks at once; the
                // new button is then appended at the end of the list.
                foreach (Button existing in buttons)
                {
                    if (existing.buttonName == buttonName)
                    {
                        buttons.Remove(existing);
                        break;
                    }
                }
                buttons.Add(newButton);
            }
            catch (Exception e)
            {
                // Any failure here, including a null Content, is rethrown as ContentLoadException
                // carrying only the original message text.
                throw new ContentLoadException("Проверь название файла. Error:" + e.Message);
            }
        }

        /// <summary>
        /// Same as the four-argument Add, but sets the four hit-area margins.
        /// </summary>
        public static void Add(string path2UnpressedTexture, string path2PressedTexture, string buttonName, Vector2 position, int extraWidthLeft, int extraWidthRight, int extraHeightUp, int extraHeightDown)
        {
            try
            {
                Button newButton = new Button();
                newButton.buttonName = buttonName;
                newButton.pressed = Content.Load<Texture2D>(path2PressedTexture);
                newButton.unpressed = Content.Load<Texture2D>(path2UnpressedTexture);
                newButton.buttonState = false;
                newButton.position = position;
                newButton.extraWidthLeft = extraWidthLeft;
                newButton.extraWidthRight = extraWidthRight;
                newButton.extraHeightUp = extraHeightUp;
                newButton.extraHeightDown = extraHeightDown;
                foreach (Button existing in buttons)
                {
                    if (existing.buttonName == buttonName)
                    {
                        buttons.Remove(existing);
                        break;
                    }
                }
                buttons.Add(newButton);
            }
            catch (Exception e)
            {
                throw new ContentLoadException("Проверь название файла. Error:" + e.Message);
            }
        }

        /// <summary>
        /// Same as the eight-argument Add, but also stores tmp_position.
        /// </summary>
        public static void Add(string path2UnpressedTexture, string path2PressedTexture, string buttonName, Vector2 position, Vector2 tmp_position, int extraWidthLeft, int extraWidthRight, int extraHeightUp, int extraHeightDown)
        {
            try
            {
                Button newButton = new Button();
                newButton.buttonName = buttonName;
                newButton.pressed = Content.Load<Texture2D>(path2PressedTexture);
                newButton.unpressed = Content.Load<Texture2D>(path2UnpressedTexture);
                newButton.buttonState = false;
                newButton.position = position;
                newButton.tmp_position = tmp_position;
                newButton.extraWidthLeft = extraWidthLeft;
                newButton.extraWidthRight = extraWidthRight;
                newButton.extraHeightUp = extraHeightUp;
                newButton.extraHeightDown = extraHeightDown;
                foreach (Button existing in buttons)
                {
                    if (existing.buttonName == buttonName)
                    {
                        buttons.Remove(existing);
                        break;
                    }
                }
                buttons.Add(newButton);
            }
            catch (Exception e)
            {
                throw new ContentLoadException("Проверь название файла. Error:" + e.Message);
            }
        }

        /// <summary>
        /// Returns the first matching button's position.
        /// </summary>
        public static Vector2 GetButtonPosition(string buttonName)
        {
            foreach (Button button in buttons)
            {
                if (button.buttonName == buttonName)
                    return button.position;
            }
            // An unknown name also yields (0,0), which cannot be told apart from a button placed
            // at the origin.
            return Vector2.Zero;
        }

        /// <summary>
        /// Scans every touch for the named button; a Moved touch inside the area sets buttonState
        /// so Draw shows the pressed texture, and a Released touch decides the result.
        /// </summary>
        public static bool ReleasedButton(string buttonName)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].buttonName == buttonName)
                {
                    if (touchCollection.Count > 0)
                    {
                        foreach (TouchLocation touchLocation in touchCollection)
                        {
                            Vector2 TL = touchLocation.Position;
                            if (touchLocation.State == TouchLocationState.Moved)
                            {
                                // Hit test with strict bounds: for position (100,50), a 64x32
                                // pressed texture and margins left 10, right 5, up 0, down 8, X
                                // must lie in (90,169) and Y in (50,90); a touch exactly on an
                                // edge misses.
                                if (TL.X > buttons[i].position.X - buttons[i].extraWidthLeft && TL.X < buttons[i].position.X + buttons[i].pressed.Width + buttons[i].extraWidthRight && TL.Y > buttons[i].position.Y - buttons[i].extraHeightUp && TL.Y < buttons[i].position.Y + buttons[i].pressed.Height + buttons[i].extraHeightDown)
                                {
                                    buttons[i].buttonState = true;
                                }
                            }
                            // A touch released inside the area returns true and clears the pressed
                            // flag, so the pressed image is not drawn for that frame.
                            if (touchLocation.State == TouchLocationState.Released)
                            {
                                if (TL.X > buttons[i].position.X - buttons[i].extraWidthLeft && TL.X < buttons[i].position.X + buttons[i].pressed.Width + buttons[i].extraWidthRight && TL.Y > buttons[i].position.Y - buttons[i].extraHeightUp && TL.Y < buttons[i].position.Y + buttons[i].pressed.Height + buttons[i].extraHeightDown)
                                {
                                    buttons[i].buttonState = false;
                                    return true;
                                }
                                else if (touchLocation.Id == buttons[i].touchNumber)
                                {
                                    // A release outside the area still counts when its Id matches
                                    // the touch MovedButton recorded, so a finger that slid off
                                    // the button can still trigger it; buttonState is left
                                    // unchanged here.
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The oneTouch value is never read; passing it only selects this overload, which looks at
        /// touchCollection[0] alone and ignores any further touches.
        /// </summary>
        public static bool ReleasedButton(string buttonName, bool oneTouch)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].buttonName == buttonName)
                {
                    if (touchCollection.Count > 0)
                    {
                        // Safe only because the Count check above guarantees at least one touch.
                        TouchLocation touchLocation = touchCollection[0];
                        Vector2 TL = touchLocation.Position;
                        if (touchLocation.State == TouchLocationState.Moved)
                        {
                            if (TL.X > buttons[i].position.X - buttons[i].extraWidthLeft && TL.X < buttons[i].position.X + buttons[i].pressed.Width + buttons[i].extraWidthRight && TL.Y > buttons[i].position.Y - buttons[i].extraHeightUp && TL.Y < buttons[i].position.Y + buttons[i].pressed.Height + buttons[i].extraHeightDown)
                            {
                                buttons[i].buttonState = true;
                            }
                        }
                        if (touchLocation.State == TouchLocationState.Released)
                        {
                            if (TL.X > buttons[i].position.X - buttons[i].extraWidthLeft && TL.X < buttons[i].position.X + buttons[i].pressed.Width + buttons[i].extraWidthRight && TL.Y > buttons[i].position.Y - buttons[i].extraHeightUp && TL.Y < buttons[i].position.Y + buttons[i].pressed.Height + buttons[i].extraHeightDown)
                            {
                                buttons[i].buttonState = false;
                                return true;
                            }
                            else if (touchLocation.Id == buttons[i].touchNumber)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            // Also reached when the name is unknown or there are no touches.
            return false;
        }

        /// <summary>
        /// This returns true while a touch moves inside the area, marks the button pressed and
        /// remembers that touch's Id.
        /// </summary>
        public static bool MovedButton(string buttonName)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].buttonName == buttonName)
                {
                    if (touchCollection.Count > 0)
                    {
                        foreach (TouchLocation touchLocation in touchCollection)
                        {
                            Vector2 TL = touchLocation.Position;
                            // Only Moved counts here, so a touch in its first Pressed frame is not
                            // reported until it is seen as Moved.
                            if (touchLocation.State == TouchLocationState.Moved)
                            {
                                if (TL.X > buttons[i].position.X - buttons[i].extraWidthLeft && TL.X < buttons[i].position.X + buttons[i].pressed.Width + buttons[i].extraWidthRight && TL.Y > buttons[i].position.Y - buttons[i].extraHeightUp && TL.Y < buttons[i].position.Y + buttons[i].pressed.Height + buttons[i].extraHeightDown)
                                {
                                    buttons[i].buttonState = true;
                                    // Stored so that ReleasedButton can accept this touch's
                                    // release even if it ends outside the area.
                                    buttons[i].touchNumber = touchLocation.Id;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only for a touch in the Pressed state inside the area, which is the frame
        /// the touch begins; it also sets buttonState for the next Draw.
        /// </summary>
        public static bool PressedButton(string buttonName)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].buttonName == buttonName)
                {
                    if (touchCollection.Count > 0)
                    {
                        foreach (TouchLocation touchLocation in touchCollection)
                        {
                            Vector2 TL = touchLocation.Position;
                            if (touchLocation.State == TouchLocationState.Pressed)
                            {
                                if (TL.X > buttons[i].position.X - buttons[i].extraWidthLeft && TL.X < buttons[i].position.X + buttons[i].pressed.Width + buttons[i].extraWidthRight && TL.Y > buttons[i].position.Y - buttons[i].extraHeightUp && TL.Y < buttons[i].position.Y + buttons[i].pressed.Height + buttons[i].extraHeightDown)
                                {
                                    buttons[i].buttonState = true;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sets tmp_position on every button with this name; an unknown name does nothing.
        /// </summary>
        public static void ResetTmpVector(string buttonName, Vector2 tmp_vector)
        {
            foreach (Button button in buttons)
            {
                if (buttonName == button.buttonName)
                {
                    button.tmp_position = tmp_vector;
                }
            }
        }

        /// <summary>
        /// Moves the hit area together with the drawn image, since both use position; an unknown
        /// name does nothing.
        /// </summary>
        public static void ReplaceButton(string buttonName, Vector2 new_position)
        {
            foreach (Button button in buttons)
            {
                if (button.buttonName == buttonName)
                {
                    button.position = new_position;
                }
            }
        }

        /// <summary>
        /// Must run between spriteBatch.Begin and End; Color.White draws the texture without
        /// tinting.
        /// </summary>
        public static void Draw(string buttonName)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].buttonName == buttonName)
                {
                    if (buttons[i].buttonState == false)
                    {
                        spriteBatch.Draw(buttons[i].unpressed, buttons[i].position, Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(buttons[i].pressed, buttons[i].position, Color.White);
                        // Clearing the flag after drawing means the pressed image lasts one frame
                        // unless a query sets the flag again before the next Draw.
                        buttons[i].buttonState = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same as Draw(string) but tints each state with its own color.
        /// </summary>
        public static void Draw(string buttonName, Color unPressedColor, Color pressedColor)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].buttonName == buttonName)
                {
                    if (buttons[i].buttonState == false)
                    {
                        spriteBatch.Draw(buttons[i].unpressed, buttons[i].position, unPressedColor);
                    }
                    else
                    {
                        spriteBatch.Draw(buttons[i].pressed, buttons[i].position, pressedColor);
                        buttons[i].buttonState = false;
                    }
                }
            }
        }

        /// <summary>
        /// True when the snapshot holds any touch in any state, including Released; the foreach
        /// returns on the first element, so it only tests that the snapshot is non-empty.
        /// </summary>
        public static bool TapAnywhere
        {
            get
            {
                foreach (TouchLocation touchLocation in touchCollection)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
