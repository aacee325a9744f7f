/*
 * Lists the screens and phases the game can be in; Comics sets Menu_Main after its last page, and
 * the game presumably switches on this value.
 */
namespace Bomberman_vs.Zombies
{
    public enum GameState
    {
        Menu_Main,
        Menu_Main_Load,
        About,
        Share,
        Help,
        Game,
        Game_Pause,
        Game_Save,
        Game_Save_Confirm,
        Game_Load,
        Game_Over,
        Game_Over_Load,
        Game_Win,
        Control_Game,
        Control_Pause,
        Game_LoadingNextLevel,
        Comics,
        Scores_Loading,
        Scores_Profile,
        Scores_List,
        Scores_Error
    }
}
