// Stands in for the Farseer Physics 3.x samples framework and debug view; this is not the real
// library. It gives unit conversion (100 display units per sim unit), a 2D camera that can follow
// a body, a virtual thumbstick read from touches, and a debug view that draws nothing.
using System;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace FarseerPhysics.SamplesFramework
{
    public static class ConvertUnits
    {
        private const float DisplayUnitsPerSimUnit = 100f;

        public static float ToDisplayUnits(float simUnits)
        {
            return simUnits * DisplayUnitsPerSimUnit;
        }

        public static float ToDisplayUnits(int simUnits)
        {
            return simUnits * DisplayUnitsPerSimUnit;
        }

        public static Vector2 ToDisplayUnits(Vector2 simUnits)
        {
            return simUnits * DisplayUnitsPerSimUnit;
        }

        public static float ToSimUnits(float displayUnits)
        {
            return displayUnits / DisplayUnitsPerSimUnit;
        }

        public static float ToSimUnits(int displayUnits)
        {
            return displayUnits / DisplayUnitsPerSimUnit;
        }

        public static Vector2 ToSimUnits(Vector2 displayUnits)
        {
            return displayUnits / DisplayUnitsPerSimUnit;
        }
    }

    /// <summary>
    /// Position (display units) is shown at the centre of the viewport, scaled by Zoom. Setting
    /// Position clamps it between MinPosition and MaxPosition.
    /// </summary>
    public class Camera2D
    {
        // Each Update covers this times the frame time (at most all) of the way to the tracked body.
        private const float TrackingRate = 10f;

        private readonly GraphicsDevice graphics;
        private Vector2 position;

        public Camera2D(GraphicsDevice graphics)
        {
            this.graphics = graphics;
            ResetCamera();
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = Vector2.Clamp(value, MinPosition, MaxPosition); }
        }

        public Vector2 MinPosition { get; set; }
        public Vector2 MaxPosition { get; set; }
        public float Zoom { get; set; }
        public Body TrackingBody { get; set; }
        public bool EnableTracking { get; set; }

        public Matrix View
        {
            get { return Transform(position, ScreenCentre()); }
        }

        public Matrix SimView
        {
            get { return Transform(ConvertUnits.ToSimUnits(position), ConvertUnits.ToSimUnits(ScreenCentre())); }
        }

        public Matrix SimProjection
        {
            get
            {
                Viewport viewport = graphics.Viewport;
                return Matrix.CreateOrthographicOffCenter(0f, ConvertUnits.ToSimUnits(viewport.Width),
                    ConvertUnits.ToSimUnits(viewport.Height), 0f, 0f, 1f);
            }
        }

        /// <summary>Moves by an amount in sim units and stops tracking.</summary>
        public void MoveCamera(Vector2 amount)
        {
            EnableTracking = false;
            Position = position + ConvertUnits.ToDisplayUnits(amount);
        }

        /// <summary>Puts the tracked body at the centre at once.</summary>
        public void Jump2Target()
        {
            if (TrackingBody != null)
                Position = ConvertUnits.ToDisplayUnits(TrackingBody.Position);
        }

        /// <summary>Back to the origin at zoom 1, with no bounds and no tracking.</summary>
        public void ResetCamera()
        {
            MinPosition = new Vector2(float.MinValue);
            MaxPosition = new Vector2(float.MaxValue);
            Zoom = 1f;
            TrackingBody = null;
            EnableTracking = false;
            Position = Vector2.Zero;
        }

        public void Update(GameTime gameTime)
        {
            if (EnableTracking && TrackingBody != null)
            {
                float amount = Math.Min(1f, TrackingRate * (float)gameTime.ElapsedGameTime.TotalSeconds);
                Position = Vector2.Lerp(position, ConvertUnits.ToDisplayUnits(TrackingBody.Position), amount);
            }
        }

        private Vector2 ScreenCentre()
        {
            Viewport viewport = graphics.Viewport;
            return new Vector2(viewport.Width / 2f, viewport.Height / 2f);
        }

        private Matrix Transform(Vector2 centreOn, Vector2 screenCentre)
        {
            return Matrix.CreateTranslation(-centreOn.X, -centreOn.Y, 0f)
                * Matrix.CreateScale(Zoom, Zoom, 1f)
                * Matrix.CreateTranslation(screenCentre.X, screenCentre.Y, 0f);
        }
    }

    /// <summary>
    /// Reads a virtual thumbstick from touches. typeStick: 0 none, 1 large, 2 small, 3 slide
    /// (only 1 and 2 have a stick). Draws nothing: the game draws its own arrow over the stick.
    /// </summary>
    public class InputHelper
    {
        private const float LargeStickRadius = 80f;
        private const float SmallStickRadius = 60f;
        // A touch further than this many radii from the centre does not take hold of the stick.
        private const float GrabRadiusFactor = 1.5f;

        private Vector2 stickCentre;
        private float stickRadius;
        private bool holdingStick;
        private int stickTouchId;

        public bool EnableVirtualStick { get; set; }

        /// <summary>ThumbSticks.Left is the stick deflection, length up to 1, with Y up.</summary>
        public GamePadState VirtualState { get; private set; }

        public void LoadContent(ContentManager content, GraphicsDevice graphics, int typeStick, Vector2 stickCentre)
        {
            this.stickCentre = stickCentre;
            stickRadius = typeStick == 1 ? LargeStickRadius : typeStick == 2 ? SmallStickRadius : 0f;
            holdingStick = false;
            VirtualState = new GamePadState();
        }

        public void Update(GameTime gameTime, TouchCollection touches)
        {
            Vector2 left = Vector2.Zero;
            if (EnableVirtualStick && stickRadius > 0f)
            {
                // The touch that already holds the stick keeps it wherever it moves; otherwise a
                // touch near the centre takes hold.
                TouchLocation? held = null;
                foreach (TouchLocation touch in touches)
                {
                    if (touch.State != TouchLocationState.Pressed && touch.State != TouchLocationState.Moved)
                        continue;
                    if (holdingStick && touch.Id == stickTouchId)
                    {
                        held = touch;
                        break;
                    }
                    if (held == null && Vector2.Distance(touch.Position, stickCentre) <= stickRadius * GrabRadiusFactor)
                        held = touch;
                }

                holdingStick = held.HasValue;
                if (holdingStick)
                {
                    stickTouchId = held.Value.Id;
                    left = (held.Value.Position - stickCentre) / stickRadius;
                    left.Y = -left.Y;
                    if (left.LengthSquared() > 1f)
                        left.Normalize();
                }
            }
            else
            {
                holdingStick = false;
            }

            VirtualState = new GamePadState(new GamePadThumbSticks(left, Vector2.Zero),
                new GamePadTriggers(), new GamePadButtons(), new GamePadDPad());
        }

        public void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}

namespace FarseerPhysics.DebugViews
{
    [Flags]
    public enum DebugViewFlags
    {
        Shape = 1 << 0,
        Joint = 1 << 1,
        DebugPanel = 1 << 2,
        PerformanceGraph = 1 << 3,
        ContactPoints = 1 << 4,
        ContactNormals = 1 << 5,
        Controllers = 1 << 6
    }

    /// <summary>Keeps its flags and colours but never draws; the game removes every flag anyway.</summary>
    public class DebugViewXNA
    {
        public DebugViewXNA(World world)
        {
            Flags = DebugViewFlags.Shape | DebugViewFlags.Joint;
        }

        public DebugViewFlags Flags { get; set; }
        public Color DefaultShapeColor { get; set; }
        public Color SleepingShapeColor { get; set; }

        public void RemoveFlags(DebugViewFlags flags)
        {
            Flags &= ~flags;
        }

        public void LoadContent(GraphicsDevice device, ContentManager content)
        {
        }

        public void RenderDebugData(ref Matrix projection, ref Matrix view)
        {
        }
    }
}
