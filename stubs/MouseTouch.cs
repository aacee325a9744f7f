// Stand-in for the phone's touch screen. MonoGame DesktopGL 3.8.1 does not turn the mouse into
// touches, so each frame this hands the left mouse button to MonoGame's TouchPanel as one touch
// point (pressed, moved while held, released), not marked as a mouse event, so each press is a
// new touch with its own id, as a finger on the phone; TouchPanel then makes the touches and
// gestures the game reads, as it does for a real touch screen.
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Phone.Touch
{
    public static class MouseTouch
    {
        const int MouseTouchId = 1;
        static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);
        static bool wasDown;
        static Vector2 last;

        /// <summary>
        /// Call once a frame before TouchPanel.GetState.
        /// </summary>
        public static void Update()
        {
            MouseState mouse = Mouse.GetState();
            bool down = mouse.LeftButton == ButtonState.Pressed;
            Vector2 position = mouse.Position.ToVector2();

            if (down && !wasDown)
                AddEvent(TouchLocationState.Pressed, position);
            else if (down && position != last)
                AddEvent(TouchLocationState.Moved, position);
            else if (!down && wasDown)
                AddEvent(TouchLocationState.Released, last);

            wasDown = down;
            last = position;
        }

        static void AddEvent(TouchLocationState state, Vector2 position)
        {
            addEvent.Invoke(null, new object[] { MouseTouchId, state, position, false });
        }
    }
}
