// Stand-in for the promo banner service (namespace PM) that the game reaches through
// Consts.pm. It is not the real library: it has only the members the game calls. The real one
// shows an ad banner; here there is none to show, so showBanner stays false, Touches takes no
// touch and returns false, Draw draws nothing, and the events are never raised.

using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace PM
{
    public class PromoManager
    {
#pragma warning disable CS0067 // No banner is shown, so none is ever closed.
        public event Action PromoWasClosed;

        public event Action PromoWasClosedAndGoToBrowser;
#pragma warning restore CS0067

        public bool showBanner
        {
            get { return false; }
        }

        /// <summary>
        /// Returns whether the banner took the touches; it never does here.
        /// </summary>
        public bool Touches(TouchCollection touches)
        {
            return false;
        }

        public void Draw(SpriteBatch spriteBatch) { }
    }
}
