/*
 * Runs the about screen. LoadContent loads the background and registers four link buttons in the
 * shared ButtonList by key. Each frame, Update polls those keys for a release and launches the
 * matching phone task, and Draw paints the background and the buttons. Pressing Menu_Quit starts a
 * screen change, and the main menu is set once that change reports it has finished.
 */
using ButtonListClass;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SoundSwitcherClass;
using System;
using System.Reflection;

namespace Bomberman_vs.Zombies.Screens
{
    public class About
    {
        Texture2D about_bg;

        public void LoadContent()
        {
            about_bg = Consts.Content.Load<Texture2D>("about/about_bg");
            ButtonList.Add("about/f_0", "about/f_1", "About_FB", new Vector2(280.Tw(), 120.Th()));
            ButtonList.Add("about/t_0", "about/t_1", "About_TW", new Vector2(440.Tw(), 120.Th()));
            ButtonList.Add("about/support_wp_0", "about/support_wp_1", "About_Mail", new Vector2(300.Tw(), 240.Th()));
            ButtonList.Add("about/marketplace_0", "about/marketplace_1", "About_Marketplace", new Vector2(280.Tw(), 360.Th()));
        }
        public void Update()
        {
            if (ButtonList.ReleasedButton("About_FB"))
            {
                // Any exception from creating or showing a launcher task is swallowed, so a failed
                // launch leaves the screen as it was; the other link buttons follow the same
                // pattern.
                try
                {
                    SoundSwitcher.playEffect("Click");
                    new WebBrowserTask() { Uri = new Uri("http://www.gamestudio.example/r.php?s=fb&n=28&p=11") }.Show();
                }
                catch (Exception) { }
            }
            if (ButtonList.ReleasedButton("About_TW"))
            {
                try
                {
                    SoundSwitcher.playSound("Click", true);
                    new WebBrowserTask() { Uri = new Uri("http://www.gamestudio.example/r.php?s=tw&n=28&p=11") }.Show();
                }
                catch (Exception) { }
            }
            Version version = new Version(1, 0);
            string item = Assembly.GetExecutingAssembly().FullName.Split('=')[1];
            string[] vSplit = item.Split(',');
            string versionText = vSplit[0];
            version = new Version(versionText);
            if (ButtonList.ReleasedButton("About_Mail"))
            {
                try
                {
                    SoundSwitcher.playSound("Click", true);
                    // The parsed version goes into the mail subject, so support mail shows which
                    // build sent it.
                    new EmailComposeTask() { To = "support@gamestudio.example", Subject = "Bomberman vs. Zombies Premium. Version: " + version }.Show();
                }
                catch (Exception) { }
            }
            if (ButtonList.ReleasedButton("About_Marketplace"))
            {
                SoundSwitcher.playSound("Click", true);
                try
                {
                    new MarketplaceSearchTask() { SearchTerms = "Sample Game Publisher" }.Show();
                }
                catch (Exception) { }
            }
            if (ButtonList.ReleasedButton("Menu_Quit"))
            {
                SoundSwitcher.playEffect("Click");
                Consts.ChangeScreen();
                // The handler is attached after ChangeScreen starts the transition. GameState
                // becomes Menu_Main only when the change reports it has finished, not in this
                // frame.
                Consts.ChangeScreenWasFinished += new Consts.ChangeScreenFinished(() => { Consts.GameState = GameState.Menu_Main; });
            }

        }
        public void Draw()
        {
            Consts.SpriteBatch.Draw(about_bg, Vector2.Zero, Color.White);
            ButtonList.Draw("About_FB");
            ButtonList.Draw("About_TW");
            ButtonList.Draw("About_Mail");
            ButtonList.Draw("Menu_Quit");
            ButtonList.Draw("About_Marketplace");
        }
    }
}
