namespace Bomberman_vs.Zombies
{
    /// <summary>
    /// The screens are laid out for the phone's 800x480 landscape screen; these helpers scale a
    /// design coordinate to the real window size held in Consts.tw and Consts.th.
    /// </summary>
    public static class Extenstios
    {
        public static float ToOtherResolutionTw(float x)
        {
            return x * Consts.tw / 800f;
        }

        public static float ToOtherResolutionTh(float y)
        {
            return y * Consts.th / 480f;
        }

        public static float Tw(this int x)
        {
            return ToOtherResolutionTw(x);
        }

        public static float Th(this int y)
        {
            return ToOtherResolutionTh(y);
        }
    }
}
