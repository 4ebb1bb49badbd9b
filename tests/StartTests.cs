/*
 * Checks the first screens of a new install: the splash giving way to the language choice and the
 * first login panel, and the language buttons cycling the menu texts.
 */
using GameHost;
using Xunit;

namespace GameTests
{
    public class StartTests : Play
    {
        [Fact]
        public void FirstStartShowsSplashThenTheLanguageChoice()
        {
            Assert.NotNull(Host.Find("LogoPanel"));
            // Twelve seconds pass the splash, after which its LogoPanel object is destroyed.
            Wait(12);
            Assert.Null(UnityEngine.Object.FindObjectOfType<LogoPanel>());
            Assert.True(Open("LangPanelGO"));
            Press("PLobby.ChooseLang", "EN");
            Assert.False(Open("LangPanelGO"));
            Assert.True(Open("FirstLoginPanel"));
        }

        [Fact]
        public void LanguageButtonsCycleTheMenuTexts()
        {
            Wait(1);
            Press("PLobby.ChooseLang", "EN");
            Assert.Equal("MORE GOLD", Text("MoreGold"));
            // Next steps through the languages in order, and two steps back return to English.
            Press("MenuLang.ChangeLangNext");
            Assert.Equal("РУССКИЙ", Text("NowLangCaption"));
            Press("MenuLang.ChangeLangNext");
            Assert.Equal("УКРАЇНА", Text("NowLangCaption"));
            Press("MenuLang.ChangeLangBack");
            Press("MenuLang.ChangeLangBack");
            Assert.Equal("MORE GOLD", Text("MoreGold"));
        }
    }
}
