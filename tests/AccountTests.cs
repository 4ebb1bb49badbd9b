/*
 * Drives account handling through the game's own UI from a fresh start, then checks the texts,
 * panels and GameInfo values that follow. Every test begins with FirstRun. The shared steps are
 * SignUp and SignIn, and MenuOpen checks that signing in reached the main menu without an error.
 * Restart checks what survives a new start: the saved account, its coins, its statistics and its
 * password.
 */
using System.IO;
using GameHost;
using Xunit;

namespace GameTests
{
    /// <summary>Accounts (register, sign in, the saved account, password, log out) and the player's profile and card.</summary>
    public class AccountTests : Play
    {
        /// <summary>
        /// Every test here calls this first, because the language choice comes before any sign-in;
        /// choosing EN is what makes the English texts asserted later hold.
        /// </summary>
        void FirstRun()
        {
            Wait(1);
            Press("PLobby.ChooseLang", "EN");
        }

        /// <summary>
        /// Opens the sign-up form, fills both fields and submits. Callers then check either
        /// MenuOpen or the ErrorPanel text, so the Wait(5) must come before they read either.
        /// </summary>
        void SignUp(string name, string password)
        {
            Press("LogIn.Stage1_2SignUp");
            Host.Type("SignUpUsername", name);
            Host.Type("SignUpPassword", password);
            Press("LogIn.NewUserEnter");
            Wait(5);
        }

        /// <summary>
        /// After typing, it presses ChangeUserInfo and then LoginToGame, in that order, and waits
        /// less than SignUp does.
        /// </summary>
        void SignIn(string name, string password)
        {
            Press("LogIn.Stage1_1LogIn");
            Host.Type("SignInUsername", name);
            Host.Type("SignInPassword", password);
            Press("LogIn.ChangeUserInfo");
            Press("LogIn.LoginToGame");
            Wait(2);
        }

        /// <summary>
        /// True only when all three hold: MainPanel is scaled in (x above 0), ServersOrStorePanel
        /// is open and ErrorPanel is not. A sign-in that ends on an error is therefore false even
        /// if the menu is behind it.
        /// </summary>
        bool MenuOpen => MainPanel.Instance.transform.localScale.x > 0 && Open("ServersOrStorePanel") && !Open("ErrorPanel");

        [Fact]
        public void FirstRunRegistersTheOfferedNameAndSavesIt()
        {
            FirstRun();
            // The first-run panel proposes a name; it is read before logging in so the menu's
            // NamePlayerText can be compared with it.
            string offered = LogIn.Instance.FirstLoginUsername.text;
            Press("LogIn.LoginToGame");
            Wait(5);
            Assert.True(MenuOpen);
            Assert.Equal(offered, Text("NamePlayerText"));
            // Accepting the offered name is expected to write a file, under the name asserted
            // here, in the Data folder.
            Assert.True(File.Exists(Path.Combine(Data, "Test28")));
        }

        [Fact]
        public void SignUpWithATypedNameAndPasswordOpensTheMenu()
        {
            FirstRun();
            SignUp("alice", "secret1");
            Assert.True(MenuOpen);
            Assert.Equal("alice", Text("NamePlayerText"));
        }

        [Fact]
        public void SignUpRefusesAShortNameOrPasswordAndATakenName()
        {
            FirstRun();
            // Each case is submitted alone and its error closed before the next. A 2-letter name
            // and a 5-digit password both get the same message.
            SignUp("ab", "secret1");
            Assert.Equal("Use only latin characters", Text("ErrorPanel"));
            Press("PLobby.CloseErrorWindow");
            SignUp("alice", "12345");
            Assert.Equal("Use only latin characters", Text("ErrorPanel"));
            Press("PLobby.CloseErrorWindow");
            // alice is registered and logged out first, so the refusal of "Alice" shows that the
            // taken-name check ignores letter case.
            SignUp("alice", "secret1");
            Press("LogIn.LogOut");
            Wait(1);
            SignUp("Alice", "other12");
            Assert.Equal("Username already taken", Text("ErrorPanel"));
            Assert.False(MenuOpen);
        }

        [Fact]
        public void SignInRefusesAWrongPasswordAndOpensTheMenuWithTheRightOne()
        {
            FirstRun();
            SignUp("alice", "secret1");
            Press("LogIn.LogOut");
            Wait(1);
            // The error must be closed before the retry, or it would still be open when MenuOpen
            // is checked.
            SignIn("alice", "wrong12");
            Assert.Equal("Invalid username or password", Text("ErrorPanel"));
            Press("PLobby.CloseErrorWindow");
            SignIn("alice", "secret1");
            Assert.True(MenuOpen);
            Assert.Equal("alice", Text("NamePlayerText"));
        }

        [Fact]
        public void NextStartSignsInWithTheSavedAccount()
        {
            FirstRun();
            Press("LogIn.LoginToGame");
            Wait(5);
            // The generated name and password are kept so that, after Restart, the same account
            // can be shown to be signed in without any typing.
            string name = GameInfo.PlayerName, password = GameInfo.Password;
            // The language is switched before Restart, so MoreGold is expected in the other
            // language and the language choice is checked as kept too.
            Press("MenuLang.ChangeLangNext");
            Press("Options.HideOptionsWindow");
            Restart();
            Wait(3);
            Assert.True(MenuOpen);
            Assert.Equal(name, Text("NamePlayerText"));
            Assert.Equal(password, GameInfo.Password);
            Assert.Equal("БОЛЬШЕ ЗОЛОТА", Text("MoreGold"));
        }

        [Fact]
        public void SignInLoadsTheCoinsFromTheAccount()
        {
            FirstRun();
            SignUp("alice", "secret1");
            // 25 gold and 300 silver are added to alice. Restart reads them back, and they are
            // shown padded to five digits: 25 becomes 00025.
            Press("PLobby.GetPrize", "25");
            Press("PShop.AddSilverCoins", "300");
            Restart();
            Wait(3);
            Assert.Equal("00025", Text("NumGoldPlayerText"));
            Assert.Equal("00300", Text("NumSilverPlayerText"));
        }

        [Fact]
        public void SavedStatisticsAreReadBackAtTheNextSignIn()
        {
            FirstRun();
            SignUp("alice", "secret1");
            // The statistics are set directly, then SetAllUserData sends them. Wait(2) lets that
            // finish before Restart reads them back. 350 experience shows as LEVEL 03, and AK47
            // level 1 comes back as bought.
            GameInfo.KillsTotal = 7;
            GameInfo.Experience = 350;
            LobbyInventory.AK47Shop.Level = 1;
            Press("LogIn.SetAllUserData");
            Wait(2);
            Restart();
            Wait(3);
            Assert.Equal("KILLS IN TOTAL: 7", Text("StatisticKillsText"));
            Assert.Equal("LEVEL 03 Private", Text("StatisticLevelAndGradeText"));
            Assert.True(LobbyInventory.AK47Shop.Byed);
        }

        [Fact]
        public void NewPasswordIsSavedAndLogOutAsksForAnAccount()
        {
            FirstRun();
            SignUp("alice", "secret1");
            Press("LogIn.ShowAccountInfoWindow");
            // The account window lists the current password among Host.Texts as the field name
            // followed by the value in brackets.
            Assert.Contains("AccountInfoPassw [secret1]", Host.Texts());
            Host.Type("AccountInfoPassw", "newpass9");
            Press("LogIn.ChangePassword");
            Press("LogIn.ApplyAccountInfoWindow");
            Assert.False(Open("AccountInfoWindow"));
            Restart();
            Wait(3);
            Assert.True(MenuOpen);
            Press("LogIn.ShowConfirmLogOutWindow");
            Press("LogIn.LogOut");
            Wait(1);
            Assert.True(Open("FirstLoginPanel"));
            // After the restart and log out, the old password secret1 is refused, because Apply
            // saved newpass9.
            SignIn("alice", "secret1");
            Assert.Equal("Invalid username or password", Text("ErrorPanel"));
            // A second account checks that ChangePassword alone, without ApplyAccountInfoWindow,
            // already sets GameInfo.Password.
            SignUp("bob", "secret2");
            Press("LogIn.ShowAccountInfoWindow");
            Host.Type("AccountInfoPassw", "newpass8");
            Press("LogIn.ChangePassword");
            Wait(1);
            Assert.Equal("newpass8", GameInfo.Password);
        }

        [Fact]
        public void StatisticsPanelOpensFromTheMenuAndBackClosesIt()
        {
            FirstRun();
            SignUp("alice", "secret1");
            GameInfo.Experience = 100;
            GameInfo.HeadShots = 4;
            Press("MainPanel.ShowStatisticPanel");
            // Panels are shown and hidden by their x scale: 1 while open, 0 once back is pressed.
            // 100 experience reads as LEVEL 02, one below the 350 in the statistics test.
            Assert.Equal(1, MainPanel.Instance.StatisticPanel.transform.localScale.x);
            Assert.False(Open("ServersOrStorePanel"));
            Assert.Equal("LEVEL 02 Trainee", Text("StatisticLevelAndGradeText"));
            Assert.Equal("HEADSHOTS: 4", Text("StatisticHeadShotsText"));
            Press("PLobby.BackButtonPress");
            Assert.Equal(0, MainPanel.Instance.StatisticPanel.transform.localScale.x);
            Assert.True(MenuOpen);
        }
    }
}
