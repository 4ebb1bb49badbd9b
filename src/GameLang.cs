/*
 * Holds references to UI Text labels and, when the component starts, overwrites their captions
 * with Russian or Ukrainian strings. The language comes from GameInfo.Lang, and the mode caption
 * also depends on GameInfo.GameMode. Labels left unassigned are skipped, and for any other
 * language the texts set in the scene stay as they are. The class also holds static kill-streak
 * titles and the creative mode name in English, Russian and Ukrainian, which can be read without
 * an instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLang : MonoBehaviour
{
    #region EndRoundLeadbordText
    /// <summary>
    /// Column headers of the end-of-round leaderboard. Each may be left unassigned, because
    /// Translate checks every field before writing to it.
    /// </summary>
    public Text EndRoundPlayerLeadboardText;
    public Text EndRoundScoreLeadboardText;
    public Text EndRoundNumDeathText;
    public Text EndRoundRewardText;
    #endregion

    #region PauseText
    /// <summary>
    /// Pause menu labels, each written only if assigned.
    /// </summary>
    public Text OptionsCaption;
    public Text PlayerLeadboardText;	
    public Text ScoreLeadboardText;
    public Text NumDeathText;
    public Text QuitGameText;
    public Text ResumeGameText;
    #endregion

    #region Mode
    /// <summary>
    /// Mode and team captions. DeathmatchCaption gets a different text when the game mode is
    /// Builder.
    /// </summary>
    public Text DeathmatchCaption;
    public Text RedTeam;
    public Text BlueTeam;
    public Text Infected;
    public Text Surv;
    #endregion

    #region Shop
    /// <summary>
    /// Shop title; both languages give it the same text.
    /// </summary>
    public Text ShopCaption;
    #endregion

    #region Position in a multiplayer game SimpleKill
    /// <summary>
    /// English streak titles numbered by tier. Each language set has nine simple, four grenade and
    /// four knife tiers, so the three languages line up by number.
    /// </summary>
    public static string SimpleKill1EN = "DOUBLE KILL";
    public static string SimpleKill2EN = "TRIPLE KILL";
    public static string SimpleKill3EN = "QUAD KILL";
    public static string SimpleKill4EN = "POKER!";
    public static string SimpleKill5EN = "SIX PACK!";
    public static string SimpleKill6EN = "PARTY KILL!";
    public static string SimpleKill7EN = "SERIAL KILLER!";
    public static string SimpleKill8EN = "MANIAC!";
    public static string SimpleKill9EN = "HELL BOY!";
    #endregion

    #region Position in a multiplayer game GrenadeKill
    public static string GrenadeKill1EN = "GRENADEIR";
    public static string GrenadeKill2EN = "MEGA GRENADEIR";
    public static string GrenadeKill3EN = "ULTRA GRENADEIR";
    public static string GrenadeKill4EN = "HELL GRENADEIR";
    #endregion

    #region Position in a multiplayer game KnifeKill
    public static string KnifeKill1EN = "BUTCHER";
    public static string KnifeKill2EN = "SICK BUTCHER";
    public static string KnifeKill3EN = "QUAD BUTCHER";
    public static string KnifeKill4EN = "HELL BUTCHER";
    #endregion

    #region SimpleKill
    /// <summary>
    /// Russian titles, with the same tier numbering as the English set.
    /// </summary>
    public static string SimpleKill1RU = "ДВОЙНОЕ УБИЙСТВО";
    public static string SimpleKill2RU = "ТРОЙНОЕ УБИЙСТВО";
    public static string SimpleKill3RU = "СМЕРТЬ ЧЕТВЕРЫХ";
    public static string SimpleKill4RU = "ПОКЕР!";
    public static string SimpleKill5RU = "УПАКОВЩИК ТРУПОВ!";
    public static string SimpleKill6RU = "УБИЙЦА!";
    public static string SimpleKill7RU = "СЕРИЙНЫЙ УБИЙЦА!";
    public static string SimpleKill8RU = "МАНЬЯК!";
    public static string SimpleKill9RU = "ИСЧАДИЕ АДА!";
    #endregion

    #region GrenadeKill
    public static string GrenadeKill1RU = "ВЗРЫВАТЕЛЬ";
    public static string GrenadeKill2RU = "МЕГА ПОДРЫВНИК";
    public static string GrenadeKill3RU = "УЛЬТРА ПОДРЫВНИК";
    public static string GrenadeKill4RU = "УНИЧТОЖИТЕЛЬ!";
    #endregion

    #region KnifeKill
    public static string KnifeKill1RU = "МЯСНИК";
    public static string KnifeKill2RU = "ДИКИЙ МЯСНИК";
    public static string KnifeKill3RU = "МЯСНИК МАНЬЯК";
    public static string KnifeKill4RU = "ПАЛАЧ!";
    #endregion

    #region SimpleKill
    /// <summary>
    /// Ukrainian titles, with the same tier numbering as the English set.
    /// </summary>
    public static string SimpleKill1UA = "ПОДВІЙНЕ ВБИВСТВО";
    public static string SimpleKill2UA = "ПОТРІЙНЕ ВБИВСТВО";
    public static string SimpleKill3UA = "ВБИВСТВО ЧОТИРЬОХ";
    public static string SimpleKill4UA = "ПОКЕР!";
    public static string SimpleKill5UA = "ПАКУВАЛЬНИК ТРУПІВ!";
    public static string SimpleKill6UA = "ВБИВЦЯ!";
    public static string SimpleKill7UA = "СЕРІЙНИЙ ВБИВЦЯ!";
    public static string SimpleKill8UA = "МАНІАЯК!";
    public static string SimpleKill9UA = "ВИПЛОДОК ПЕКЛА!";
    #endregion

    #region GrenadeKill
    public static string GrenadeKill1UA = "ГРЕНАДЕР";
    public static string GrenadeKill2UA = "МЕГА ГРЕНАДЕР";
    public static string GrenadeKill3UA = "УЛЬТРА ГРЕНАДЕР";
    public static string GrenadeKill4UA = "ВИНИЩУВАЧ!";
    #endregion

    #region KnifeKill
    public static string KnifeKill1UA = "М'ЯСНИК";
    public static string KnifeKill2UA = "ДИКИЙ М'ЯСНК";
    public static string KnifeKill3UA = "М'ЯСНИК МАНІЯК";
    public static string KnifeKill4UA = "ПАЛАЧ!";
    #endregion

    #region Builder
    /// <summary>
    /// Name of the creative mode per language; the RU and UA values are identical.
    /// </summary>
    public static string BuilderRU = "КРЕАТИВ";
    public static string BuilderUA = "КРЕАТИВ";
    public static string BuilderEN = "CREATIVE";
    #endregion
    
    /// <summary>
    /// Applies the translation once when the component starts.
    /// </summary>
    void Start () 
	{
        Translate();
	}

    /// <summary>
    /// The two language checks are separate ifs rather than else-if, but Lang can equal only one
    /// value, so at most one block runs. Calling Translate again can switch between RU and UA, but
    /// no branch restores the texts set in the scene.
    /// </summary>
    public void Translate()
    {
        if (GameInfo.Lang == "RU")
        {
            // Unity's bool conversion on a Text is false when the field is unassigned or the
            // object has been destroyed, so each label is written only when present.
            if (ShopCaption)
            {
                ShopCaption.text = "МАГАЗИН";
            }

            // Builder mode shows the creative name instead of the deathmatch one. If
            // DeathmatchCaption is missing, nothing is written in either mode.
            if (GameInfo.GameMode == "Builder")
            {
                if (DeathmatchCaption)
                {
                    DeathmatchCaption.text = "КРЕАТИВ";
                }
            }
            else if (DeathmatchCaption)
            {
                DeathmatchCaption.text = "ДЕЗМАТЧ";
            } 

            if (RedTeam)
            {
                RedTeam.text = "КРАСНЫЕ";
            } 

            if (BlueTeam)
            {
                BlueTeam.text = "СИНИЕ";
            }

            if (Infected)
            {
                Infected.text = "ЗАРАЖЕННЫЕ";
            }

            if (Surv)
            {
                Surv.text = "ВЫЖИВШИЕ";
            }

            if (OptionsCaption)
            {
                OptionsCaption.text = "Опции";
            }

            // The pause leaderboard and the end-of-round table get separate headers. In Russian
            // the score column text differs between them, while in Ukrainian both use the same
            // word.
            if (PlayerLeadboardText)
            {
                PlayerLeadboardText.text = "Имя";
            }

            if (ScoreLeadboardText)
            {
                ScoreLeadboardText.text = "Очки";
            }

            if (NumDeathText)
            {
                NumDeathText.text = "Смерти";
            }

            if (QuitGameText)
            {
                QuitGameText.text = "ВЫХ.";
            }

            if (ResumeGameText)
            {
                ResumeGameText.text = "НАЗАД";
            }

            // End-of-round headers are written after the pause ones, with their own texts.
            if (EndRoundPlayerLeadboardText)
            {
                EndRoundPlayerLeadboardText.text = "Имя";
            }

            if (EndRoundScoreLeadboardText)
            {
                EndRoundScoreLeadboardText.text = "Убито";
            }

            if (EndRoundNumDeathText)
            {
                EndRoundNumDeathText.text = "Смерти";
            }

            if (EndRoundRewardText)
            {
                EndRoundRewardText.text = "Приз";
            }
        }

        // Ukrainian strings for the same labels in the same order. ShopCaption, DeathmatchCaption,
        // ResumeGameText and EndRoundRewardText receive the same text as in Russian.
        if (GameInfo.Lang == "UA")
        {
            if (ShopCaption)
            {
                ShopCaption.text = "МАГАЗИН";
            }

            // The same Builder check as the Russian block, with the same two captions.
            if (GameInfo.GameMode == "Builder")
            {
                if (DeathmatchCaption)
                {
                    DeathmatchCaption.text = "КРЕАТИВ";
                }
            }
            else if (DeathmatchCaption)
            {
                DeathmatchCaption.text = "ДЕЗМАТЧ";
            } 
            
            if (RedTeam)
            {
                RedTeam.text = "ЧЕРВОНІ";
            }

            if (BlueTeam)
            {
                BlueTeam.text = "СИНІ";
            }

            if (Infected)
            {
                Infected.text = "ЗАРАЖЕНІ";
            }

            if (Surv)
            {
                Surv.text = "ВИЖИЛІ";
            }

            if (OptionsCaption)
            {
                OptionsCaption.text = "Опції";
            }

            if (PlayerLeadboardText)
            {
                PlayerLeadboardText.text = "Ім'я";
            }

            if (ScoreLeadboardText)
            {
                ScoreLeadboardText.text = "Вбито";
            }

            if (NumDeathText)
            {
                NumDeathText.text = "Помер";
            }

            if (QuitGameText)
            {
                QuitGameText.text = "ВИХ.";
            }

            if (ResumeGameText)
            {
                ResumeGameText.text = "НАЗАД";
            }

            if (EndRoundPlayerLeadboardText)
            {
                EndRoundPlayerLeadboardText.text = "Ім'я";
            }

            if (EndRoundScoreLeadboardText)
            {
                EndRoundScoreLeadboardText.text = "Вбито";
            }

            if (EndRoundNumDeathText)
            {
                EndRoundNumDeathText.text = "Помер";
            }

            if (EndRoundRewardText)
            {
                EndRoundRewardText.text = "Приз";
            }
        }
    }
}
