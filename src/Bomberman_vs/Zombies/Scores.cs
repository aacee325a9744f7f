/*
 * Shows an online leaderboard screen and a profile editor. Update and Draw both switch on the
 * shared Consts.GameState. LoadContent must run first: it loads textures, attaches handlers to
 * SLFramework's score and login events, and registers this screen's buttons. Paging, Top, Me and
 * profile submission put the state into Scores_Loading. The SLFramework callbacks later swap in
 * the rank, name and score lists and move the state to Scores_List or Scores_Error. Screen changes
 * call Consts.ChangeScreen and set the next state in a handler added to ChangeScreenWasFinished.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Scoreloop.CoreSocial.API;
using Scoreloop.CoreSocial.API.Model;
using ScoreLoopFramework;
using Microsoft.Xna.Framework.GamerServices;

namespace Bomberman_vs.Zombies
{
  public class Scores
  {
    /// <summary>
    /// blank is a 1x1 white texture made in LoadContent and tinted when drawn, so it can fill any
    /// rectangle with any colour, such as the translucent overlays.
    /// </summary>
    Texture2D bg, blank;
    /// <summary>
    /// Animation frames for the loading overlay, cycled in Draw by loading_frame.
    /// </summary>
    List<Texture2D> loading = new List<Texture2D>();
    /// <summary>
    /// Parallel lists: row i of the leaderboard is rankList[i], namesList[i] and scoresList[i], and
    /// Draw walks them by rankList's count.
    /// </summary>
    List<string> rankList = new List<string>();
    List<string> namesList = new List<string>();
    List<string> scoresList = new List<string>();
    /// <summary>
    /// Index into loading and the milliseconds gathered toward the next frame change, both advanced
    /// only while Draw runs in Scores_Loading.
    /// </summary>
    int loading_frame;
    int loading_time_elapsed;
    Texture2D profile_bg;
    Texture2D name_fade;
    /// <summary>
    /// Edit buffers for the profile panel, seeded from the session user and sent only when OK is
    /// pressed.
    /// </summary>
    string tmp_user = "";
    string tmp_email = "";
    
    public Scores() { }

    public void LoadContent()
    {
      bg = Consts.Content.Load<Texture2D>("score/scoreloop_bg");
      blank = new Texture2D(Consts.GraphicsDevice, 1, 1);
      blank.SetData(new Color[] { Color.White });

      loading.Add(Consts.Content.Load<Texture2D>("score/loading_0001"));
      loading.Add(Consts.Content.Load<Texture2D>("score/loading_0002"));
      loading.Add(Consts.Content.Load<Texture2D>("score/loading_0003"));
      loading.Add(Consts.Content.Load<Texture2D>("score/loading_0004"));
      loading.Add(Consts.Content.Load<Texture2D>("score/loading_0005"));
      loading.Add(Consts.Content.Load<Texture2D>("score/loading_0006"));

      profile_bg = Consts.Content.Load<Texture2D>("score/profile_bg");
      name_fade = Consts.Content.Load<Texture2D>("score/name_fade");

      // Each call to LoadContent adds these handlers again, so each added copy of a handler runs
      // per event.
      SLFramework.Scores_LoadSuccess += new ScoreLoopFramework.SLFramework.Delegates.ScoresLoaded(SLFramework_Scores_LoadSuccess);
      SLFramework.Scores_LoadFailed += new ScoreLoopFramework.SLFramework.Delegates.ScoresFailed(SLFramework_Scores_LoadFailed);
      SLFramework.Scores_LoadCanceled += new ScoreLoopFramework.SLFramework.Delegates.ScoresCanceled(SLFramework_Scores_LoadCanceled);
      SLFramework.Score_SubmitFailed += new ScoreLoopFramework.SLFramework.Delegates.ScoreSubmitFailed(SLFramework_Score_SubmitFailed);
      SLFramework.Score_SubmitSuccess += new ScoreLoopFramework.SLFramework.Delegates.ScoreSubmitSuccess(SLFramework_Score_SubmitSuccess);
      SLFramework.LoginEmailChangeFailed += new SLFramework.Delegates.LoginEmailChangeFailed(SLFramework_LoginEmailChangeFailed);
      SLFramework.LoginEmailChangeSuccess += new SLFramework.Delegates.LoginEmailChangeSuccess(SLFramework_LoginEmailChangeSuccess);

      // The string keys given here are the names Update and Draw use to test and draw each button.
      ButtonListClass.ButtonList.Add("help/help_back_0", "help/help_back_1", "Scores_Back", new Vector2(Extenstios.ToOtherResolutionTw(10), Extenstios.ToOtherResolutionTh(00)));
      ButtonListClass.ButtonList.Add("score/up_0", "score/up_1", "Scores_Up", new Vector2(Extenstios.ToOtherResolutionTw(735), Extenstios.ToOtherResolutionTh(95)));
      ButtonListClass.ButtonList.Add("score/top_0", "score/top_1", "Scores_Top", new Vector2(Extenstios.ToOtherResolutionTw(730), Extenstios.ToOtherResolutionTh(180)));
      ButtonListClass.ButtonList.Add("score/me_0", "score/me_1", "Scores_Me", new Vector2(Extenstios.ToOtherResolutionTw(730), Extenstios.ToOtherResolutionTh(245)));
      ButtonListClass.ButtonList.Add("score/down_0", "score/down_1", "Scores_Down", new Vector2(Extenstios.ToOtherResolutionTw(735), Extenstios.ToOtherResolutionTh(315)));
      ButtonListClass.ButtonList.Add("score/profile_0", "score/profile_1", "Scores_Profile", new Vector2(Extenstios.ToOtherResolutionTw(630), Extenstios.ToOtherResolutionTh(10)));
      ButtonListClass.ButtonList.Add("score/profile_cancel_0", "score/profile_cancel_1", "Scores_Profile_Cancel", new Vector2(Extenstios.ToOtherResolutionTw(205), Extenstios.ToOtherResolutionTh(375)));
      ButtonListClass.ButtonList.Add("score/profile_ok_0", "score/profile_ok_1", "Scores_Profile_OK", new Vector2(Extenstios.ToOtherResolutionTw(475), Extenstios.ToOtherResolutionTh(375)));
    }
    void SLFramework_Scores_LoadCanceled()
    {
      System.Diagnostics.Debugger.Break();
    }
    /// <summary>
    /// Empty lists replace the old ones, so a later return to Scores_List draws no stale rows.
    /// </summary>
    void SLFramework_Scores_LoadFailed(RequestControllerEventArgs<IRequestController> e)
    {
      Consts.GameState = GameState.Scores_Error;

      rankList = new List<string>();
      namesList = new List<string>();
      scoresList = new List<string>();
    }

    /// <summary>
    /// The lists are stored as given, with no copy made here. A name or score list shorter than
    /// rankList makes Draw's indexed reads throw, and those draws fall into their catch blocks.
    /// </summary>
    void SLFramework_Scores_LoadSuccess(List<string> _rankList, List<string> _namesList, List<string> _scoresList)
    {
      rankList = _rankList;
      namesList = _namesList;
      scoresList = _scoresList;
      Consts.GameState = GameState.Scores_List;
    }
    void SLFramework_Score_SubmitSuccess()
    {
      // Success stores -1 in Consts.Settings.scores_failed. Failure stores the current
      // GamePredefinitions.Scores value.
      Consts.Settings.scores_failed = -1;
      System.Diagnostics.Debugger.Break();
    }
    void SLFramework_Score_SubmitFailed()
    {
      Consts.Settings.scores_failed = Bomberman_vs.Zombies.GameEngine.BomberGameScreen.GamePredefinitions.Scores;
      System.Diagnostics.Debugger.Break();
    }

    void SLFramework_LoginEmailChangeSuccess()
    {
      // Requests the first page with the same arguments as the Top button. The state switches to
      // Scores_List at once, before the load callback replaces the lists.
      SLFramework.PrepareScores(9, 0);
      Consts.GameState = GameState.Scores_List;
    }

    void SLFramework_LoginEmailChangeFailed()
    {
      Consts.GameState = GameState.Scores_Error;
    }
    
    /// <summary>
    /// Per-frame input handling, one branch per screen state. Back returns to the main menu from
    /// every state except Scores_Profile, where it returns to the list.
    /// </summary>
    public void Update()
    {
      switch (Consts.GameState)
      {
        case GameState.Scores_Error:
          if (ButtonListClass.ButtonList.ReleasedButton("Scores_Back", true))
          {
            SoundSwitcherClass.SoundSwitcher.playEffect("Click");
            Consts.ChangeScreen();
            // The new state is set only once the transition reports it has finished, not at the
            // press.
            Consts.ChangeScreenWasFinished += delegate() { Consts.GameState = GameState.Menu_Main; };
          }
          break;
        case GameState.Scores_List:
          if (ButtonListClass.ButtonList.ReleasedButton("Scores_Back", true))
          {
            SoundSwitcherClass.SoundSwitcher.playEffect("Click");
            Consts.ChangeScreen();
            Consts.ChangeScreenWasFinished += delegate() { Consts.GameState = GameState.Menu_Main; };
          }
          if (ButtonListClass.ButtonList.ReleasedButton("Scores_Up", true))
          {
            SoundSwitcherClass.SoundSwitcher.playEffect("Click");
            // The state moves to Loading only when the paging call returns true. Otherwise the
            // current list stays on screen.
            if (SLFramework.ScoresController_PreviousPage())
              Consts.GameState = GameState.Scores_Loading;
          }
          if (ButtonListClass.ButtonList.ReleasedButton("Scores_Top", true))
          {
            SoundSwitcherClass.SoundSwitcher.playEffect("Click");
            // The state is set to Loading first, so the overlay shows until a load callback moves
            // it on.
            Consts.GameState = GameState.Scores_Loading;
            SLFramework.PrepareScores(9, 0);
          }
          if (ButtonListClass.ButtonList.ReleasedButton("Scores_Me", true))
          {
            SoundSwitcherClass.SoundSwitcher.playEffect("Click");
            Consts.GameState = GameState.Scores_Loading;
            SLFramework.ScoreController_LoadMe(9, 0);
          }
          if (ButtonListClass.ButtonList.ReleasedButton("Scores_Down", true))
          {
            SoundSwitcherClass.SoundSwitcher.playEffect("Click");
            if (SLFramework.ScoresController_NextPage())
              Consts.GameState = GameState.Scores_Loading;
          }
          // Unlike the other buttons, the click sound plays only after the transition finishes.
          // The edit buffers are then filled from the current session's login and email.
          if (ButtonListClass.ButtonList.ReleasedButton("Scores_Profile", true))
          {
            Consts.ChangeScreen();
            Consts.ChangeScreenWasFinished += delegate()
            {
              SoundSwitcherClass.SoundSwitcher.playEffect("Click");
              Consts.GameState = GameState.Scores_Profile;
              tmp_user = SLFramework.slClient.Session.User.Login;
              tmp_email = SLFramework.slClient.Session.User.Email;
            };
          }
          break;
        case GameState.Scores_Loading:
          if (ButtonListClass.ButtonList.ReleasedButton("Scores_Back", true))
          {
            SoundSwitcherClass.SoundSwitcher.playEffect("Click");
            Consts.ChangeScreen();
            Consts.ChangeScreenWasFinished += delegate() { Consts.GameState = GameState.Menu_Main; };
          }
          break;
        case GameState.Scores_Profile:
          if (ButtonListClass.ButtonList.ReleasedButton("Scores_Back", true))
          {
            SoundSwitcherClass.SoundSwitcher.playEffect("Click");
            Consts.ChangeScreen();
            Consts.ChangeScreenWasFinished += delegate() { Consts.GameState = GameState.Scores_List; };
          }
          if (ButtonListClass.ButtonList.ReleasedButton("Scores_Profile_Cancel", true))
          {
            Consts.ChangeScreen();
            // Cancel throws edits away by reloading both buffers from the session before returning
            // to the list.
            Consts.ChangeScreenWasFinished += delegate() {
              tmp_user = SLFramework.slClient.Session.User.Login;
              tmp_email = SLFramework.slClient.Session.User.Email;
              Consts.GameState = GameState.Scores_List;
            };
          }
          // A null or empty email shows a message box and keeps the panel open. Otherwise both
          // values are sent, and the state waits in Loading until a LoginEmailChange callback sets
          // List or Error.
          if (ButtonListClass.ButtonList.ReleasedButton("Scores_Profile_OK"))
          {
            if (tmp_email == "" || tmp_email == null)
              Guide.BeginShowMessageBox(PlayerIndex.One, "Error", "Please enter your email first", new string[] { "OK" }, 0, MessageBoxIcon.None, null, null);
            else
            {
              SLFramework.UpdateLoginAndEmail(tmp_user, tmp_email);
              Consts.GameState = GameState.Scores_Loading;
            }
          }
          // Only the first touch is read, and only in its Pressed state, so one press opens at
          // most one keyboard. The name field covers x 195 to 630 and y 145 to 210 in reference
          // coordinates before conversion.
          if (Consts.TouchCollection.Count > 0)
          {
            TouchLocation touch = Consts.TouchCollection[0];
            if (touch.Position.X > Extenstios.ToOtherResolutionTw(195) && touch.Position.Y > Extenstios.ToOtherResolutionTh(145) && touch.Position.X < Extenstios.ToOtherResolutionTw(630) && touch.Position.Y < Extenstios.ToOtherResolutionTh(210) && touch.State == TouchLocationState.Pressed)
            {
              // The keyboard is asynchronous: tmp_user changes later, inside the callback, and
              // empty input leaves the name as it was. Any exception from opening the keyboard is
              // swallowed and the name stays unchanged.
              try { Guide.BeginShowKeyboardInput(PlayerIndex.One, "Change you name", "Enter your name", tmp_user, delegate(IAsyncResult async)
                {
                  if (Guide.EndShowKeyboardInput(async) != "" && tmp_user != null && Guide.EndShowKeyboardInput(async) != null)
                    tmp_user = Guide.EndShowKeyboardInput(async);
                }, null); } catch (Exception) { }
            }
            if (touch.Position.X > Extenstios.ToOtherResolutionTw(200) && touch.Position.Y > Extenstios.ToOtherResolutionTh(260) && touch.Position.X < Extenstios.ToOtherResolutionTw(620) && touch.Position.Y < Extenstios.ToOtherResolutionTh(320) && touch.State == TouchLocationState.Pressed)
            {
              // The email keyboard is prefilled from the session email rather than tmp_email. A
              // null result is ignored, but an empty string is accepted, and OK then refuses to
              // submit.
              try { Guide.BeginShowKeyboardInput(PlayerIndex.One, "Change you e-mail", "Insert your e-mail", SLFramework.slClient.Session.User.Email, delegate(IAsyncResult async)
                {
                  if (Guide.EndShowKeyboardInput(async) != null)
                    tmp_email = Guide.EndShowKeyboardInput(async);
                }, null); } catch (Exception) { }
            }
          }
          break;
      }
    }
    
    /// <summary>
    /// The background is always drawn first, then the overlay for the current state, using the
    /// shared Consts.SpriteBatch.
    /// </summary>
    public void Draw()
    {
      Consts.SpriteBatch.Draw(bg, Vector2.Zero, Color.White);

      switch (Consts.GameState)
      {
        case GameState.Scores_Error:
          // Black at alpha 100 over the whole screen dims the background. The message is centred
          // by subtracting half its measured size from the screen centre.
          Consts.SpriteBatch.Draw(blank, new Rectangle(0, 0, Consts.tw, Consts.th), Color.FromNonPremultiplied(0, 0, 0, 100));
          string error = "Error loading scores";
          Consts.SpriteBatch.DrawString(Consts.BrandyBunchFont26, error, new Vector2(Consts.tw / 2f - Consts.BrandyBunchFont26.MeasureString(error).X / 2, Consts.th / 2f - Consts.BrandyBunchFont26.MeasureString(error).Y / 2), Color.White);
          break;
        case GameState.Scores_List:
          ButtonListClass.ButtonList.Draw("Scores_Back");
          ButtonListClass.ButtonList.Draw("Scores_Up");
          ButtonListClass.ButtonList.Draw("Scores_Top");
          ButtonListClass.ButtonList.Draw("Scores_Me");
          ButtonListClass.ButtonList.Draw("Scores_Down");
          ButtonListClass.ButtonList.Draw("Scores_Profile");

          // The first row starts at y 118 in reference units, and each row adds a fraction of the
          // font's line spacing.
          float h = Extenstios.ToOtherResolutionTh(117 + 1);
          Color color = Color.FromNonPremultiplied(255, 9, 95, 255);
          Color defaultColor = Color.White;
          Color actualColor = defaultColor;
          // A login shorter than SLFramework.symbol_limit is compared whole. A longer one is
          // compared by its first symbol_limit characters, so it still matches a list entry of
          // that length; with a limit of 10, a 12-character login is matched by its first 10.
          for (int i = 0; i < rankList.Count; i++)
          {
            if (SLFramework.slClient.Session.User.Login.Length < SLFramework.symbol_limit)
            {
              if (SLFramework.slClient.Session.User.Login == namesList[i])
                actualColor = color;
            }
            else
            {
              if (SLFramework.slClient.Session.User.Login.Substring(0, SLFramework.symbol_limit) == namesList[i])
                actualColor = color;
            }

            Vector2 namePos = new Vector2(Extenstios.ToOtherResolutionTw(222), h);
            Vector2 rankPos = new Vector2(Extenstios.ToOtherResolutionTw(150), h);
            Vector2 scorePos = new Vector2(Extenstios.ToOtherResolutionTw(625), h);

            // Rank and score are centred on their x by using half the measured width as origin,
            // and the name is left-aligned. A draw that throws is replaced by a placeholder for
            // rank and score, and skipped for the name.
            try { Consts.SpriteBatch.DrawString(Consts.SLArial, rankList[i], rankPos, actualColor, 0, new Vector2(Consts.SLArial.MeasureString(rankList[i]).X / 2, 0), 1f, 0, 0); }
            catch (Exception) { Consts.SpriteBatch.DrawString(Consts.SLArial, "<<Unacceptable rank>>", namePos, actualColor, 0, new Vector2(Consts.SLArial.MeasureString("<<Unacceptable rank>>").X / 2, 0), 1f, 0, 0); }
            try { Consts.SpriteBatch.DrawString(Consts.SLArial, namesList[i], namePos, actualColor); }
            catch (Exception) { }
            try { Consts.SpriteBatch.DrawString(Consts.SLArial, scoresList[i], scorePos, actualColor, 0, new Vector2(Consts.SLArial.MeasureString(scoresList[i]).X / 2, 0), 1f, 0, 0); }
            catch (Exception) { Consts.SpriteBatch.DrawString(Consts.SLArial, "<<Unacceptable score>>", scorePos, actualColor, 0, new Vector2(Consts.SLArial.MeasureString("<<Unacceptable score>>").X / 2, 0), 1f, 0, 0); }

            // Each row moves down by the font's line height divided by 1.35, so rows overlap their
            // nominal line height a little. A line height of 27 gives a step of 20.
            h += Consts.SLArial.LineSpacing / 1.35f;

            // The colour is reset each row, so only rows that match the login are highlighted.
            actualColor = defaultColor;
          }
          // Drawn after all rows, so it lies over the name column from x 451.
          Consts.SpriteBatch.Draw(name_fade, new Vector2(Extenstios.ToOtherResolutionTw(451), 0), Color.White);
          break;
        case GameState.Scores_Loading:
          Consts.SpriteBatch.Draw(blank, new Rectangle(0, 0, Consts.tw, Consts.th), Color.FromNonPremultiplied(0, 0, 0, 100));
          // Every frame is placed using the first frame's size, so all frames are centred as if
          // they matched it.
          Consts.SpriteBatch.Draw(loading[loading_frame], new Vector2(Consts.tw / 2f - loading[0].Width / 2f, Consts.th / 2f - loading[0].Height / 2f), Color.White);

          // The animation is timed here in Draw from Consts.GameTime. Once over 300 ms has
          // gathered, the counter resets to zero and the extra is dropped. At 16 ms per frame the
          // image changes every 19th frame, since 19 × 16 = 304, and it wraps to index 0 after the
          // last frame.
          loading_time_elapsed += Consts.GameTime.ElapsedGameTime.Milliseconds;
          if (loading_time_elapsed > 300)
          {
            loading_time_elapsed = 0;
            if (loading_frame < loading.Count - 1)
              loading_frame++;
            else
              loading_frame = 0;
          }
          break;
        case GameState.Scores_Profile:
          // The panel is centred on screen, and the name and email are drawn over it at y 150 and
          // y 270.
          Consts.SpriteBatch.Draw(profile_bg, new Vector2(Consts.tw / 2f - profile_bg.Width / 2f, Consts.th / 2f - profile_bg.Height / 2f), Color.White);

          ButtonListClass.ButtonList.Draw("Scores_Profile_Cancel");
          ButtonListClass.ButtonList.Draw("Scores_Profile_OK");

          /* Name */
          try
          {
            // The same 410-pixel cap applies to both the name and the email.
            int max_lenght = 410;
            // A null tmp_user makes str.Length throw, which the outer catch takes, so neither
            // field is drawn that frame.
            string str = tmp_user;
            int len = str.Length;
            // Trims one character at a time until the name measures no wider than 410 pixels, so a
            // long name is cut rather than overflowing the panel. An empty string measures zero
            // and is never trimmed.
            // Centred on x 410 by using half the measured width as origin. A character the font
            // lacks makes MeasureString throw, and the placeholder text is drawn instead.
            try
            {
              while (Consts.SLArial.MeasureString(str).Length() > max_lenght) { len--; str = str.Substring(0, len); }
              Consts.SpriteBatch.DrawString(Consts.SLArial, str, new Vector2(Extenstios.ToOtherResolutionTw(410), Extenstios.ToOtherResolutionTh(150)), Color.White, 0, new Vector2(Consts.SLArial.MeasureString(str).X / 2, 0), 1f, 0, 0);
            }
            catch (Exception)
            { Consts.SpriteBatch.DrawString(Consts.SLArial, "<<unsupported symbols>>", new Vector2(Extenstios.ToOtherResolutionTw(410), Extenstios.ToOtherResolutionTh(150)), Color.White, 0, new Vector2(Consts.SLArial.MeasureString("<<unsupported symbols>>").X / 2, 0), 1f, 0, 0); }

            /* E-mail */
            string str2 = tmp_email ?? "";
            // The email has no inner try. A measuring failure jumps to the outer catch, and the
            // email is left undrawn while the name has already been drawn.
            len = str2.Length;
            while (Consts.SLArial.MeasureString(str2).Length() > max_lenght) { len--; str2 = str2.Substring(0, len); }
            Consts.SpriteBatch.DrawString(Consts.SLArial, str2, new Vector2(Extenstios.ToOtherResolutionTw(410), Extenstios.ToOtherResolutionTh(270)), Color.White, 0, new Vector2(Consts.SLArial.MeasureString(str2).X / 2, 0), 1f, 0, 0);
          }
          catch (Exception) { }
          break;
      }
    }
  }
}
