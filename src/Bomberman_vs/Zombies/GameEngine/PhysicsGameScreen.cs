/*
 * Base screen that owns a Farseer physics world, its debug renderer, a camera and a touch input
 * helper, and steps and draws them each frame. The constructor leaves World, Camera and DebugView
 * null, so LoadContent must run before Update or Draw. A later LoadContent call clears the
 * existing world and resets the camera rather than creating new ones. Update steps physics, then
 * the camera, then input, and finally calls the overridable HandleInput. Draw must be called while
 * the shared sprite batch is open, because it ends and restarts that batch.
 */
using System;
using FarseerPhysics;
using FarseerPhysics.DebugViews;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Bomberman_vs.Zombies.GameEngine
{
    /// <summary>
    /// This is the base class for all your physics simulator screens.
    /// It creates the world, camera, debug view and input helper. All
    /// you need to do is create bodies.
    /// </summary>
    public class PhysicsGameScreen
    {
        public Camera2D Camera;
        protected DebugViewXNA DebugView;
        protected World World;

        private InputHelper input;

        public PhysicsGameScreen()
        {
            World = null;
            Camera = null;
            DebugView = null;
            input = new InputHelper();
        }

        public virtual void LoadContent()
        {
            Settings.EnableDiagnostics = true;

            // The World instance is kept on reload because DebugView is created only once and
            // stays bound to it; clearing removes the bodies without replacing that instance.
            if (World == null)
                // Create a world
                World = new World(Vector2.Zero);
            else
                // Clear out of world
                World.Clear();

            if (DebugView == null)
            {
                DebugView = new DebugViewXNA(World);
                DebugView.RemoveFlags(DebugViewFlags.Shape);
                DebugView.RemoveFlags(DebugViewFlags.Joint);

                DebugView.DefaultShapeColor = Color.White;
                DebugView.SleepingShapeColor = Color.LightGray;

                // Load the debug view
                DebugView.LoadContent(Consts.GraphicsDevice, Consts.Content);

                // With these flags removed, RenderDebugData draws no shapes, joints, contact
                // points or normals, controllers, debug panel or performance graph.
                DebugView.RemoveFlags(DebugViewFlags.Shape);
                DebugView.RemoveFlags(DebugViewFlags.DebugPanel);
                DebugView.RemoveFlags(DebugViewFlags.PerformanceGraph);
                DebugView.RemoveFlags(DebugViewFlags.Joint);
                DebugView.RemoveFlags(DebugViewFlags.ContactPoints);
                DebugView.RemoveFlags(DebugViewFlags.ContactNormals);
                DebugView.RemoveFlags(DebugViewFlags.Controllers);
            }

            // Create a basic camera
            if (Camera == null)
                Camera = new Camera2D(Consts.GraphicsDevice);
            else
                Camera.ResetCamera();

            LoadStick();
        }

        public virtual void LoadStick()
        {
            // Maps the setting to a stick type: None 0, Large 1, Small 2, Slide 3. Only Large and
            // Small enable the virtual stick. An unmatched value leaves the type at 0 and
            // EnableVirtualStick unchanged.
            int typeStick = 0;
            switch (Consts.Settings.control_type)
            {
                case JSON_Helper.StickType.None:
                    typeStick = 0;
                    input.EnableVirtualStick = false;
                    break;
                case JSON_Helper.StickType.Large:
                    typeStick = 1;
                    input.EnableVirtualStick = true;
                    break;
                case JSON_Helper.StickType.Small:
                    typeStick = 2;
                    input.EnableVirtualStick = true;
                    break;
                case JSON_Helper.StickType.Slide:
                    typeStick = 3;
                    input.EnableVirtualStick = false;
                    break;
            }

            // The stick is anchored at (700, 390) when right-to-left control is set, otherwise at
            // (100, 390), with both converted to the current resolution.
            input.LoadContent(Consts.Content, Consts.GraphicsDevice, typeStick, Consts.Settings.control_righttoLeft ? new Vector2(Extenstios.ToOtherResolutionTw(700f), Extenstios.ToOtherResolutionTh(390f)) : new Vector2(Extenstios.ToOtherResolutionTw(100f), Extenstios.ToOtherResolutionTh(390f)));

        }

        /// <summary>
        /// Empty hook for subclasses, called once per Update after input has been refreshed.
        /// </summary>
        public virtual void HandleInput(InputHelper input, GameTime gameTime)
        {

        }

        public virtual void Update()
        {
            // The step is capped at 1/60 s, so a 50 ms frame advances physics only about 16.7 ms,
            // slowing the simulation rather than taking one large step.
            World.Step(Math.Min((float)Consts.GameTime.ElapsedGameTime.TotalSeconds, (1f / 60f)));
            Camera.Update(Consts.GameTime);

            input.Update(Consts.GameTime, Consts.TouchCollection);
            HandleInput(input, Consts.GameTime);
        }

        public virtual void Draw()
        {
            Matrix projection = Camera.SimProjection;
            Matrix view = Camera.SimView;

            Consts.SpriteBatch.End();

            DebugView.RenderDebugData(ref projection, ref view);
            input.Draw(Consts.SpriteBatch);
            Consts.SpriteBatch.Begin();
        }
    }
}
