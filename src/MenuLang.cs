/*
 * Holds the menu's Russian and Ukrainian message strings as public static fields, and switches the
 * menu between English, Russian and Ukrainian. The current language lives in GameInfo.Lang as one
 * of the codes "EN", "RU" or "UA". SetLang only shows that code on the flag image and caption.
 * ChangeLangNext and ChangeLangBack step the code through a three-language cycle, update the flag,
 * then call Translate. Translate hides the lobby's language panel and rewrites each assigned Text
 * field with the literals for the current code. Start publishes the component through the static
 * Instance property, so other code can reach it once Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour, so its Image, Sprite and Text fields are filled in the Unity Inspector on the
/// menu scene's object, while its static strings exist without any instance.
/// </summary>
public class MenuLang : MonoBehaviour {

	/// <summary>
	/// Flag image whose sprite is swapped by SetLang, ChangeLangNext and ChangeLangBack. Those
	/// three methods use it without a null check, so it must be assigned.
	/// </summary>
	public Image NowLang;
	/// <summary>
	/// Sprites put into NowLang for the codes "EN", "RU" and "UA". If one is left unassigned,
	/// choosing its language sets NowLang.sprite to null.
	/// </summary>
	public Sprite EN,RU,UA;
	/// <summary>
	/// Static fields are read through the class name and need no instance or Start call. They are
	/// neither const nor readonly, so any code can overwrite one at runtime and every later reader
	/// sees the new value. The leading space is part of the value, so text placed before it needs
	/// no separator of its own. Only RU and UA variants are declared here.
	/// </summary>
	public static string  NumDailyBonusRU = " ДЕНЬ НАГРАДА";
	public static string  NumDailyBonusUA = " ДЕНЬ НАГОРОДА";
	/// <summary>
	/// Each ...Text string ends with ": " and each ...Name string starts with a space, so a number
	/// placed between them is spaced on both sides. For example, CoinsTextRU + 50 + CoinsNameRU
	/// reads "ВЫ ЗАРАБОТАЛИ: 50 МОНЕТ".
	/// </summary>
	public static string CongrTextRU = "ПОЗДРАВЛЯЕМ С ПОВЫШЕНИЕМ!";
	public static string RankTextRU = "ВАШЕ ЗВАНИЕ: ";
	public static string CoinsTextRU = "ВЫ ЗАРАБОТАЛИ: ";
	public static string XPTextRU = "ВЫ ПОЛУЧИЛИ: ";
	public static string KilledTextRU = "ВЫ СДЕЛАЛИ: ";
	public static string DeathTextRU = "ВАС УБИЛИ: ";
	public static string CoinsNameRU = " МОНЕТ";
	public static string XPNameRU = " ОПЫТА";
	public static string KillNameRU = " УБИЙСТВ";
	public static string KilledNameRU = " РАЗ";

	/// <summary>
	/// Mirrors the RU group with the same spacing rules. CoinsNameUA and KilledNameUA hold the same
	/// text as their RU twins, but they are separate fields, so either one can change without
	/// touching the other.
	/// </summary>
	public static string  CongrTextUA = "ПОЗДОРОВЛЯЄМО З ПІДВИЩЕННЯМ!";
	public static string RankTextUA = "ВАШЕ ЗВАННЯ: ";
	public static string CoinsTextUA = "ВИ ЗАРОБИЛИ: ";
	public static string XPTextUA = "ВИ ОТРИМАЛИ: ";
	public static string KilledTextUA = "ВИ ЗРОБИЛИ: ";
	public static string DeathTextUA = "ВАС ВБИЛИ: ";
	public static string CoinsNameUA = " МОНЕТ";
	public static string XPNameUA = " ДОСВІДА";
	public static string KillNameUA = " ВБИВСТВ";
	public static string KilledNameUA = " РАЗ";

	/// <summary>
	/// RentForRU and RentForUA have no trailing space, while EndRentRU and EndRentUA end with ": ".
	/// Anything appended to a RentFor string must supply its own separator.
	/// </summary>
	public static string RentForRU = "АРЕНДА НА";
	public static string RentForUA = "ОРЕНДА НА";
	public static string EndRentRU = "КОНЕЦ АРЕНДЫ: ";
	public static string EndRentUA= "КІНЕЦЬ ОРЕНДИ: ";

	/// <summary>
	/// The UpgradeToLevel strings end with ": " so a level number can follow directly. The
	/// MaximalUpgrade strings are complete phrases with no trailing space.
	/// </summary>
	public static string UpgradeToLevelRU = "Апгрейд до уровня: ";
	public static string UpgradeToLevelUA = "Апгрейд до рівня: ";
	public static string MaximalUpgradeRU = "Максимальный апгрейд";
	public static string MaximalUpgradeUA = "Максимальний апгрейд";

	/// <summary>
	/// Ends with a space so a remaining-time value can be appended directly.
	/// </summary>
	public static string VideoAvailableInRU = "Видео доступно через ";
	public static string VideoAvailableInUA = "Відео доступно через ";

	public static string LoadingRUText = "ЗАГРУЗКА";
	public static string LoadingUAText = "ЗАВАНТАЖЕННЯ";

	/// <summary>
	/// StartRound, WaitStartRound and Respawn end with a space, so a countdown can be appended.
	/// WaitEndRound is a complete phrase without one.
	/// </summary>
	public static string StartRoundRU = "ИГРА НАЧНЕТСЯ ЧЕРЕЗ ";
	public static string StartRoundUA = "ГРА ПОЧНЕТЬСЯ ЧЕРЕЗ ";

	public static string ChangeComandRU = "АВТОБАЛАНС: Команда изменена!";
	public static string ChangeComandUA = "АВТОБАЛАНС: Команда змінена!";

	public static string WaitStartRoundRU = "ЖДЕМ БОЛЬШЕ ИГРОКОВ ";
	public static string WaitStartRoundUA = "ЧЕКАЄМО БІЛЬШЕ ГРАВЦІВ ";

	public static string RespawnRU = "ВОЗРОЖДЕНИЕ ЧЕРЕЗ ";
	public static string RespawnUA = "ВІДРОЖДЖЕННЯ ЧЕРЕЗ ";

	public static string WaitEndRoundRU = "ОЖИДАЕМ КОНЦА РАУНДА";
	public static string WaitEndRoundUA = "ЧЕКАЄМО ЗАКІНЧЕННЯ ГРИ";

	/// <summary>
	/// Trailing space allows a time value to follow.
	/// </summary>
	public static string ZombieWillSpawnInRU = "Зомби появятся через ";
	public static string ZombieWillSpawnInUA = "Зомбі з'являться через ";

	/// <summary>
	/// KilledGun and HeadshotedGun end with a space so a weapon name can be appended.
	/// </summary>
	public static string KilledGunRU = "Убил тебя из своего ";
	public static string KilledGunUA = "Вбив тебе зі свого ";

	public static string HeadshotedGunRU = "Убит в голову из своего ";
	public static string HeadshotedGunUA = "Вбитий у голову зі свого ";

	/// <summary>
	/// DamageRu ends in a lowercase "u", unlike the other RU field names, so references must use
	/// that exact spelling. Both fields hold the same text.
	/// </summary>
	public static string DamageRu = "Урон: ";
	public static string DamageUA = "Урон: ";

	public static string TakeGoldCoinRU = "Забрать!";
	public static string TakeGoldCoinUA = "Взяти!";
		
	/// <summary>
	/// WinText starts with a space so it can follow a team name. For example, RedTeamWinRU +
	/// WinTextRU reads "Красные победили!". PlayersText likewise starts with a space to follow a
	/// count.
	/// </summary>
	public static string WinTextRU = " победили!";
	public static string WinTextUA = " виграли!";
	public static string PlayersTextRU = " игроков";
	public static string PlayersTextUA = " гравців";

	/// <summary>
	/// The UA team fields are named ReadTeamWinUA and BlueWinTeamUA, which do not mirror the RU
	/// names. Any lookup that derives a UA name from an RU name will miss them.
	/// </summary>
	public static  string RedTeamWinRU = "Красные";
	public static  string BlueTeamWinRU = "Синие";
	public static  string ReadTeamWinUA = "Червоні";
	public static  string BlueWinTeamUA = "Сині";


	/// <summary>
	/// Infected and survivor side names that can precede WinText the same way the team names do.
	/// </summary>
	public static  string InfectedWinRU = "Зараженные";
	public static  string InfectedWinUA = "Заражені";

	public static  string SurvWinRU = "Выжившие";
	public static  string SurvWinUA = "Вижилі";

	/// <summary>
	/// A complete phrase ending in "!", unlike the team and side names that need WinText appended.
	/// </summary>
	public static  string DrawRU = "Ничья!";
	public static  string DrawUA = "Нічия!";

	/// <summary>
	/// Trailing space so a countdown can follow.
	/// </summary>
	public static string NewGameStartedInRU= "Новая игра начнется через ";
	public static string NewGameStartedInUA= "Нова гра почнеться через ";


	/// <summary>
	/// The error and status messages from here on are whole phrases with no leading or trailing
	/// space, so they can be shown as they are.
	/// </summary>
	public static string ErrorAutorizationRU = "Ошибка авторизации";
	public static string ErrorAutorizationUA = "Помилка Авторизації";


	public static string UnableToConnectRU = "Невозможно подключиться";
	public static string UnableToConnectUA = "Помилка підключення";

	public static string ChangeUsernameRU = "Ник уже занят";
	public static string ChangeUsernameUA = "Обери інше ім'я";


	public static string ErrorLoadMapsRU = "Карты еще не загружены";
	public static string ErrorLoadMapsUA = "Карти ще не готові";

	public static string InvalidSymbolsRU = "Допустимы только английские символы и цифры";
	public static string InvalidSymbolsUA = "Обирайте тільки англійскі символы та цифри";


	public static string WrongPasswordRU = "Неправильный пароль";
	public static string WrongPasswordUA = "Пароль невірний";

	public static string PressRefreshRU = "Нажми Обновить";
	public static string PressRefreshUA = "Натисни Обновити";

	public static string ErrorJoinRU= "Ошибка входа";
	public static string ErrorJoinUA = "Помилка приєднання";

	public static string LobbyFullRU = "Комната полная";
	public static string LobbyFullUA = "Кімната повна";

	public static string ConnectionUnstableRU = "Соединение нестабильно";
	public static string ConnectionUnstableUA = "З'єднання нестабільне";

	public static string ConnectionBadRU = "Соединение плохое";
	public static string ConnectionBadUA = "З'єднання погане";

	/// <summary>
	/// Mode names. ZombieUA and InvasionUA sit inside the RU group, and the remaining UA modes
	/// follow below. InvasionRU equals ZombieRU and InvasionUA equals ZombieUA, but they are kept
	/// as separate fields so their texts can differ.
	/// </summary>
	public static string TDMRU = "Командный";
	public static string DMRU = "Дезматч";
	public static string InfectionRU = "Инфекция";
	public static string ClassicRU = "Классика";
	public static string ZombieRU = "Зомби";
	public static string ZombieUA = "Зомбі";
	public static string InvasionRU = "Зомби";
	public static string InvasionUA = "Зомбі";

	public static string TDMUA = "Командний";
	public static string DMUA = "Дезматч";
	public static string InfectionUA = "Інфекція";
	public static string ClassicUA = "Класика";


	//РАНГИ R
	public static	string CadetRU = "Кадет";
	/// <summary>
	/// The RU rank group, running from CadetRU to GeneralissimoRU, has 31 fields. Each has a UA
	/// field with the same stem and a "UA" suffix.
	/// </summary>
	public static	string	TraineeRU = "Рекрут";
	public static	string	PrivateRU = "Рядовой";
	public static	string	CorporalRU = "Капрал";
	public static	string	StaffSgtRU = "Мл.Сержант";
	public static	string	SergeantRU = "Сержант";
	public static	string	FirstSgtRU = "Ст. Сержант";
	public static	string	SgtMajorRU = "Сержант-Майор";
	public static	string	ThirdLieutenantRU = "Мл.Лейтенант";
	public static	string	 LieutenantRU = "Лейтенант";
	public static	string	 FirstLieutenantRU = "Ст.Лейтенант";
	public static	string	 CaptainRU = "Капитан";
	public static	string	 CaptainGrade1RU = "Капитан 1 ранга";
	public static	string	 CaptainGrade2RU = "Капитан 2 ранга";
	public static	string	 MajorRU = "Майор";
	public static	string	 MajorGrade1RU = "Майор 1 ранга";
	public static	string	 MajorGrade2RU = "Майор 2 ранга";
	public static	string	 LieutenantColonelRU = "Подполковник";
	public static	string	 LieutenantColonelGrade1RU = "Подполковник 1 ранга";
	public static	string	 LieutenantColonelGrade2RU = "Подполковник 2 ранга";
	public static	string	 ColonelRU = "Полковник";
	public static	string	 ColonelGrade1RU = "Полковник 1 ранга";
	public static	string	 ColonelGrade2RU = "Полковник 2 ранга";
	public static	string	BrigaderRU = "Бригадир";
	public static	string	 MajorGeneralRU = "Генерал-Майор";
	public static	string	 LieutenantGeneralRU = "Генерал-Лейтенант";
	public static	string	 GeneralRU = "Генерал";
	public static	string	 CommanderRU = "Главнокомандующий";
	public static	string	 MarshalRU = "Маршал";
	public static	string	 FieldmarshalRU = "Фельдмаршал";
	public static	string	GeneralissimoRU = "Генералиссимус";

	/// <summary>
	/// UA ranks, one per RU rank with the same stem. Several hold text identical to the RU value,
	/// but they are separate fields and must be edited on their own.
	/// </summary>
	public static	string CadetUA = "Кадет";
	public static	string	TraineeUA = "Рекрут";
	public static	string PrivateUA = "Рядовий";
	public static	string	CorporalUA = "Капрал";
	public static	string	StaffSgtUA = "Мл.Сержант";
	public static	string	SergeantUA = "Сержант";
	public static	string	FirstSgtUA = "Ст. Сержант";
	public static	string	SgtMajorUA = "Сержант-Майор";
	public static	string	ThirdLieutenantUA = "Мл.Лейтенант";
	public static	string	 LieutenantUA = "Лейтенант";
	public static	string	 FirstLieutenantUA = "Ст.Лейтенант";
	public static	string	 CaptainUA = "Капітан";
	public static	string	 CaptainGrade1UA = "Капітан 1 рангу";
	public static	string	 CaptainGrade2UA = "Капітан 2 рангу";
	public static	string	 MajorUA = "Майор";
	public static	string	 MajorGrade1UA = "Майор 1 рангу";
	public static	string	 MajorGrade2UA = "Майор 2 рангу";
	public static	string	 LieutenantColonelUA = "Підполковник";
	public static	string	 LieutenantColonelGrade1UA = "Підполковник 1 рангу";
	public static	string	 LieutenantColonelGrade2UA = "Підполковник 2 рангу";
	public static	string	 ColonelUA = "Полковник";
	public static	string	 ColonelGrade1UA = "Полковник 1 рангу";
	public static	string	 ColonelGrade2UA = "Полковник 2 рангу";
	public static	string	BrigaderUA = "Бригадир";
	public static	string	 MajorGeneralUA = "Генерал-Майор";
	public static	string	 LieutenantGeneralUA = "Генерал-Лейтенант";
	public static	string	 GeneralUA = "Генерал";
	public static	string	 CommanderUA = "Головнокомандуючий";
	public static	string	 MarshalUA = "Маршал";
	public static	string	 FieldmarshalUA = "Фельдмаршал";
	public static	string	GeneralissimoUA = "Генералісімус";
	/// <summary>
	/// Set only by Start, through the private setter. It stays null until that Start has run.
	/// </summary>
	public static MenuLang Instance { get; private set; }
	/// <summary>
	/// Labels rewritten by Translate. Each one is optional there, because every assignment is
	/// guarded by a check that skips unassigned or destroyed components. PlayerStatisticLevel and
	/// PlayerStatisticXP get no text from Translate in any language. NowLangCaption is set by the
	/// three language methods instead, and must be assigned for them.
	/// </summary>
	public Text ProgressText ,
	PlayButton,
	ShopButton,
	ExitButton,
	LBButton,
	PrimaryWeapoon,
	SecondaryWeapoon,
	MeeleWeapoon,
	ExplosivWeapoon,
	SkinCharacter,
	RoomsPanelLocation,
	RoomsPanelMap,
	RoomsPanelMode,
	RoomsPanelPing,
	RoomsPanelNameMap,
	RoomsPanelPlayers,
	RoomsPanelRefreshButton,
	RoomsPanelCreateButton,
	CreateRooms,
	CreatePanelMapName,
	CreatePanelModeText,
	CreatePanelMap,
	CreatePanelMaxPlayers,
	CreatePanelPassw,
	CreateStartButton,
	RoomsClosed,
	EnterPassw,
	EnterCloseRoom,
	CloseDialog,
	MapCycle,
	GetGameProgress,
	QuickGameButton,
	ListRoomsButton,
	LBNum,
	LBName,
	LBKills,
	MoreGold,
	ShopDamage,
	ShopAccuracy,
	ShopSpeed,
	MagazineCapacity,
	ShopSelect,
	ShopSelected,
	ShopLocked,
	Rent1Day,
	Rent5Days,
	Rent14Days,
	DailyBonus,
	DailyBonusDescr,
	Day1,
	Day2,
	Day3,
	Day4,
	Day5,
	Day6,
	Day7,
	Day8,
	Day9,
	Day10,
	Day11,
	Day12,
	Day13,
	Day14,
	CollectButton,
	PlayerStatisticCaption,
	PlayerStatisticLevel,
	PlayerStatisticXP,
	PlayerStatisticCoins,
	PlayerStatisticKills,
	PlayerStatisticHeadshots,
	PlayerStatisticDeaths,
	PlayerStatisticTotalGames,
	OptionsCaption,
	OptionsLookSensevitySlider,
	OptionsSoundMusic,
	OptionsLang,
	
	AccountOptions,
	TextureOfChunks,
	Clouds,
	LogOutText,
	LoginText,
	OldPasswordText,
	PasswordText,
	LogOutConfirmText,
	SaveAccOptions,
	FirstLoginText,
	FirstLoginLoginText,
	FirstLoginEnter,
	FirstLoginSignIn,
	FirstLoginSignUp,
	SignUpText,
	SignUpLoginText,
	SignUpPasswordText,
	SignUpConfirm,
	SignInText,
	SignInLoginText,
	SignInPasswordText,
	SignInEnter,
	ConnectingPanelText,
	AddGoldCaptionText,
	ConfirmLogOutText,
	ConfirmYes,
	ConfirmNo,
	InvalidVersionText,
	ChooseRegionCaption,
	YouChooseLocation,
	LocationEU,
	LocationUS,
	LocationAU,
	LocationSA,
	LocationBR,
	LocationJP,
	By66,
	By170,
	By550,
	By2000,
	For1,
	For2,
	For3,
	For4,
	Free1,
	Free2,
	Free3,
	WatchFreeVideoText,
	NowLangCaption,
	RatePanelText,
	AlreadyRate;

	/// <summary>
	/// Publishes this component as Instance. If more than one MenuLang runs Start, the last one
	/// wins. Neither SetLang nor Translate is called here, so labels keep their scene text until
	/// something calls them.
	/// </summary>
	void Start () {
		Instance = this;
	}

	/// <summary>
	/// Syncs the flag sprite and caption to the code already in GameInfo.Lang. It neither changes
	/// the code nor calls Translate, so labels are left as they are.
	/// </summary>
	public void SetLang()
	{
		// A case-sensitive else-if chain. Any value other than the three exact codes, such as "ru"
		// or null, leaves the flag and caption unchanged.
		if (GameInfo.Lang == "RU") 
		{
			NowLang.sprite = RU;
			NowLangCaption.text = "РУССКИЙ";
		}
		else	if (GameInfo.Lang == "UA") 
		{
			NowLang.sprite = UA;
			NowLangCaption.text = "УКРАЇНА";
		}
		else	if (GameInfo.Lang == "EN") 
		{
			NowLang.sprite = EN;
			NowLangCaption.text = "ENGLISH";
		}
	}
	/// <summary>
	/// Advances the language one step in the cycle EN → RU → UA → EN, updates the flag and caption,
	/// then re-labels the menu through Translate. An unrecognised code matches no branch, so
	/// nothing changes and Translate is not called.
	/// </summary>
	public void ChangeLangNext()
	{
		if (GameInfo.Lang == "EN") 
		{
			GameInfo.Lang = "RU";
			NowLang.sprite = RU;
			NowLangCaption.text = "РУССКИЙ";
			Translate ();
			// The return keeps each call to one step. Without it, a start at "EN" would set "RU",
			// then match the next test and set "UA", then match the last test and set "EN" again,
			// ending where it began.
			return;
		}
		if (GameInfo.Lang == "RU") 
		{
			GameInfo.Lang = "UA";
			NowLang.sprite = UA;
			NowLangCaption.text = "УКРАЇНА";
			Translate ();
			return;
		}
		if (GameInfo.Lang == "UA") 
		{
			GameInfo.Lang = "EN";
			NowLang.sprite = EN;
			NowLangCaption.text = "ENGLISH";
			Translate ();
			return;
		}
	}
	/// <summary>
	/// Steps the language the other way, through EN → UA → RU → EN, with the same flag, caption and
	/// Translate updates. An unrecognised code changes nothing.
	/// </summary>
	public void ChangeLangBack()
	{
		if (GameInfo.Lang == "EN") 
		{
			GameInfo.Lang = "UA";
			NowLang.sprite = UA;
			NowLangCaption.text = "УКРАЇНСЬКА";
			Translate ();
			// The return is needed here too. Without it, "EN" would become "UA", skip the "RU"
			// test, then match the "UA" test and end on "RU", two steps back instead of one.
			return;
		}
		if (GameInfo.Lang == "RU") 
		{
			GameInfo.Lang = "EN";
			NowLang.sprite = EN;
			NowLangCaption.text = "ENGLISH";
			Translate ();
			return;
		}
		if (GameInfo.Lang == "UA") 
		{
			GameInfo.Lang = "RU";
			NowLang.sprite = RU;
			NowLangCaption.text = "РУССКИЙ";
			Translate ();
			return;
		}
	}
	/// <summary>
	/// Hides the lobby language panel, then applies one language's literals to every assigned Text
	/// field. It reads GameInfo.Lang only, so set that code before calling.
	/// </summary>
	public void Translate()
	{
		// The Unity object check skips this step when no lobby instance exists. It runs before the
		// language tests, so the panel closes even for an unrecognised code. LangPanelGO itself is
		// used unchecked.
		if (PLobby.Instance)
			PLobby.Instance.LangPanelGO.SetActive (false);
		// The English block. The three language tests are separate ifs rather than else-ifs, but
		// GameInfo.Lang is not changed inside any block, so at most one block runs. An
		// unrecognised code leaves every label with its previous text.
		if (GameInfo.Lang == "EN") {
	
			if (MoreGold)
				MoreGold.text = "MORE GOLD";
			if (RatePanelText)
				RatePanelText.text = "Give us a positive review:";
			if (AlreadyRate)
				AlreadyRate.text = "I already gave a review";
			if (LBNum)
				LBNum.text = "POSITION:";
			if (LBName)
				LBName.text = "NAME:";
			if (LBKills)
				LBKills.text = "KILLS:";
			if (DailyBonus)
				DailyBonus.text = "DAILY BONUS";
			if (DailyBonusDescr)
				DailyBonusDescr.text = "COME BACK TOMORROW FOR MORE REWARDS!";

			// Fourteen day labels, Day1 to Day14. The English form keeps a space before the number
			// for all fourteen.
			if (Day1)
				Day1.text = "DAY 1";
			if (Day2)
				Day2.text = "DAY 2";
			if (Day3)
				Day3.text = "DAY 3";
			if (Day4)
				Day4.text = "DAY 4";
			if (Day5)
				Day5.text = "DAY 5";
			if (Day6)
				Day6.text = "DAY 6";
			if (Day7)
				Day7.text = "DAY 7";

			if (Day8)
				Day8.text = "DAY 8";
			if (Day9)
				Day9.text = "DAY 9";
			if (Day10)
				Day10.text = "DAY 10";
			if (Day11)
				Day11.text = "DAY 11";
			if (Day12)
				Day12.text = "DAY 12";
			if (Day13)
				Day13.text = "DAY 13";
			if (Day14)
				Day14.text = "DAY 14";

			if (CollectButton)
				CollectButton.text = "COLLECT";
			if (GetGameProgress)
				GetGameProgress.text = "TAKE";
			if (ProgressText)
				ProgressText.text = "YOUR GAME PROGRESS";
			if (MapCycle)
				MapCycle.text = "MAP CYCLE:";
			// All four By labels receive the same word, and the four For labels each get their own
			// copy of "FOR".
			if (By66)
				By66.text = "PURCHASE";
			if (By170)
				By170.text = "PURCHASE";
			if (By550)
				By550.text = "PURCHASE";
			if (By2000)
				By2000.text = "PURCHASE";
			if (For1)
				For1.text = "FOR";
			if (For2)
				For2.text = "FOR";
			if (For3)
				For3.text = "FOR";
			if (For4)
				For4.text = "FOR";
			// The price and bonus percentage are written into the literal. Changing an offer means
			// editing Free1, Free2 and Free3 in all three language blocks.
			if (Free1)
				Free1.text = "4.99$ +5%FREE";

			if (Free2)
				Free2.text = "14.99$ +10%FREE";

			if (Free3)
				Free3.text = "49.99$ +17%FREE";
			if (WatchFreeVideoText)
				WatchFreeVideoText.text = "WATCH A VIDEO AND EARN A FREE COIN";


			if (ChooseRegionCaption)
				ChooseRegionCaption.text = "LOCATION BROWSER";
			if (YouChooseLocation)
				YouChooseLocation.text = "Choose your location:";
			if (LocationEU)
				LocationEU.text = "EU";
			if (LocationAU)
				LocationAU.text = "Australlia";
			// The "\n" splits the label onto two lines. ConfirmLogOutText uses the same technique
			// below.
			if (LocationBR)
				LocationBR.text = "South \nAmerica";
			if (LocationJP)
				LocationJP.text = "Japan";
			if (LocationSA)
				LocationSA.text = "Asia";
			if (LocationUS)
				LocationUS.text = "USA, East";
			if (FirstLoginEnter)
				FirstLoginEnter.text = "CREATE";
			if (FirstLoginSignIn)
				FirstLoginSignIn.text = "SIGN IN";
			if (FirstLoginSignUp)
				FirstLoginSignUp.text = "SIGN UP";
			if (ConfirmLogOutText)
				ConfirmLogOutText.text = "ARE YOU SURE \nYOU WANT TO LOG OUT ? ";
			// The leading spaces pad the button captions and are part of the text, so trimming
			// them shifts the visible label.
			if (ConfirmYes)
				ConfirmYes.text = "  YES";
			if (ConfirmNo)
				ConfirmNo.text = "   NO";
			if (InvalidVersionText)
				InvalidVersionText.text = "Update Needed.  Current game version is too old, please update.Download new version from store";

			if (SignInText)
				SignInText.text = "SIGN IN";
			if (SignInLoginText)
				SignInLoginText.text = "ENTER YOUR NAME:";
			// SignInPasswordText and SignUpPasswordText receive the same text in each language
			// block.
			if (SignInPasswordText)
				SignInPasswordText.text = "CREATE PASSWORD:";
			if (SignUpPasswordText)
				SignUpPasswordText.text = "CREATE PASSWORD:";
			if (SignInEnter)
				SignInEnter.text = "ENTER";
			if (ConnectingPanelText)
				ConnectingPanelText.text = "CONNECTING";

			if (AddGoldCaptionText)
				AddGoldCaptionText.text = "GET MORE COINS";


			if (FirstLoginLoginText)
				FirstLoginLoginText.text = "YOUR ORIGINAL NICKNAME:";
			if (FirstLoginText)
				FirstLoginText.text = "CREATE ACCOUNT";
	
			if (SignUpText)
				SignUpText.text = "SIGN UP";
			if (SignUpLoginText)
				SignUpLoginText.text = "ENTER YOUR NAME:";
			if (SignUpConfirm)
				SignUpConfirm.text = "SIGN UP";

			// Account panel captions. As with the other buttons, LogOutConfirmText and
			// SaveAccOptions carry leading spaces as padding.
			if (LogOutText)
				LogOutText.text = "ACCOUNT";	
			if (LoginText)
				LoginText.text = "LOGIN:";
			if (OldPasswordText)
				OldPasswordText.text = "IN-GAME NAME:";
			if (PasswordText)
				PasswordText.text = "PASSWORD:";
			if (LogOutConfirmText)
				LogOutConfirmText.text = "    LOG OUT";
			if (SaveAccOptions)
				SaveAccOptions.text = "     SAVE";


			// Options panel captions. Clouds and AccountOptions are set here as well.
			if (OptionsCaption)
				OptionsCaption.text = "OPTIONS";
			if (OptionsLookSensevitySlider)
				OptionsLookSensevitySlider.text = "LOOK SENSIVITY";
			if (OptionsSoundMusic)
				OptionsSoundMusic.text = "SOUND/MUSIC";
			if (OptionsLang)
				OptionsLang.text = "LANGUAGE";
			if (Clouds)
				Clouds.text = "CLOUDS";
			if (AccountOptions)
				AccountOptions.text = "ACCOUNT OPTIONS";


			if (TextureOfChunks)
				TextureOfChunks.text = "TEXTURE PACK";
			if (PlayerStatisticCaption)
				PlayerStatisticCaption.text = "PLAYER STATISTICS";
			if (PlayerStatisticCoins)
				PlayerStatisticCoins.text = "COINS";
			if (PlayerStatisticKills)
				PlayerStatisticKills.text = "KILLS IN TOTAL:";
			if (PlayerStatisticHeadshots)
				PlayerStatisticHeadshots.text = "HEADSHOTS:";
			if (PlayerStatisticDeaths)
				PlayerStatisticDeaths.text = "DEATHS:";
			if (PlayerStatisticTotalGames)
				PlayerStatisticTotalGames.text = "TOTAL GAMES PLAYED:";

			// Rent duration labels. The numbers are part of the literals and are not computed.
			if (Rent1Day)
				Rent1Day.text = "1 DAY";
			if (Rent5Days)
				Rent5Days.text = "5 DAYS";
			if (Rent14Days)
				Rent14Days.text = "14 DAYS";

			if (ShopDamage)
				ShopDamage.text = "Damage:";
			if (ShopAccuracy)
				ShopAccuracy.text = "Accuracy:";
			if (ShopSpeed)
				ShopSpeed.text = "Speed:";
			if (MagazineCapacity)
				MagazineCapacity.text = "Magazine capacity:";
			if (ShopSelect)
				ShopSelect.text = "SELECT";
			if (ShopSelected)
				ShopSelected.text = "SELECTED";
			if (ShopLocked)
				ShopLocked.text = "LOCKED";

	

			// Password dialog captions for closed rooms.
			if (RoomsClosed)
				RoomsClosed.text = "ROOM CLOSED";
			if (EnterPassw)
				EnterPassw.text = "Enter password:";
			if (EnterCloseRoom)
				EnterCloseRoom.text = "    ENTER";
			if (CloseDialog)
				CloseDialog.text = "   BACK";

			// Room-creation panel captions.
			if (CreateRooms)
				CreateRooms.text = "CREATE SERVER";
			if (CreatePanelMapName)
				CreatePanelMapName.text = "SERVER NAME:";
			if (CreatePanelModeText)
				CreatePanelModeText.text = "GAME MODE:";
			if (CreatePanelMap)
				CreatePanelMap.text = "MAP:";
			if (CreatePanelMaxPlayers)
				CreatePanelMaxPlayers.text = "PLAYERS:";
			if (CreatePanelPassw)
				CreatePanelPassw.text = "PASSWORD:";
			if (CreateStartButton)
				CreateStartButton.text = "START";


			// Main menu buttons.
			if (PlayButton)
				PlayButton.text = "PLAY";
			if (ShopButton)
				ShopButton.text = "SHOP";
			if (ExitButton)
				ExitButton.text = "QUIT";
			if (LBButton)
				LBButton.text  = "TOP PLAYERS";
			if (QuickGameButton)
				QuickGameButton.text = "QUICK PLAY";
			if (ListRoomsButton)
				ListRoomsButton.text = "CHOOSE GAME";
		
			if (PrimaryWeapoon)
				PrimaryWeapoon.text = "PRIMARY";
			if (SecondaryWeapoon)
				SecondaryWeapoon.text = "SECONDARY";
			if (MeeleWeapoon)
				MeeleWeapoon.text = "MEELE";
			if (ExplosivWeapoon)
				ExplosivWeapoon.text = "EXPLOSIVES";

			if (SkinCharacter)
				SkinCharacter.text = "CHARACTER";


			// Room browser column headers and buttons.
			if (RoomsPanelLocation)
				RoomsPanelLocation.text = "ROOM BROWSER";
			if (RoomsPanelMap)
				RoomsPanelMap.text = "MAP:";
			if (RoomsPanelMode)
				RoomsPanelMode.text = "GAME MODE:";
			if (RoomsPanelPing)
				RoomsPanelPing.text = "PING:";
			if (RoomsPanelNameMap)
				RoomsPanelNameMap.text = "NAME:";
			if (RoomsPanelPlayers)
				RoomsPanelPlayers.text = "PLAYERS:";
			if (RoomsPanelRefreshButton)
				RoomsPanelRefreshButton.text = "REFRESH";
			if (RoomsPanelCreateButton)
				RoomsPanelCreateButton.text = "CREATE";
		
		}
		// The Russian block sets the same fields as the English one. Any Text field added later
		// must be handled in all three blocks; otherwise it keeps whatever text the previous
		// language left on it.
		if (GameInfo.Lang == "RU") {
			if (MoreGold)
				MoreGold.text = "БОЛЬШЕ ЗОЛОТА";
			if (RatePanelText)
				RatePanelText.text = "Оставьте положительный отзыв:";
			if (AlreadyRate)
				AlreadyRate.text = "Я уже оставил отзыв";
			if (LBNum)
				LBNum.text = "ПОЗИЦИЯ:";
			if (LBName)
				LBName.text = "ИМЯ:";
			if (LBKills)
				LBKills.text = "УБИЛ:";
			if (DailyBonus)
				DailyBonus.text = "МАРАФОН ПРИЗОВ";
			if (DailyBonusDescr)
				DailyBonusDescr.text = "ВОЗВРАЩАЙТЕСЬ ЗАВТРА И ПОЛУЧАЙТЕ НАГРАДЫ!";

			if (Day1)
				Day1.text = "ДЕНЬ 1";
			if (Day2)
				Day2.text = "ДЕНЬ 2";
			if (Day3)
				Day3.text = "ДЕНЬ 3";
			if (Day4)
				Day4.text = "ДЕНЬ 4";
			if (Day5)
				Day5.text = "ДЕНЬ 5";
			if (Day6)
				Day6.text = "ДЕНЬ 6";
			if (Day7)
				Day7.text = "ДЕНЬ 7";

			if (Day8)
				Day8.text = "ДЕНЬ 8";
			if (Day9)
				Day9.text = "ДЕНЬ 9";
			// For days 10 to 14 the RU and UA labels have no space between the word and the
			// number, while days 1 to 9 do.
			if (Day10)
				Day10.text = "ДЕНЬ10";
			if (Day11)
				Day11.text = "ДЕНЬ11";
			if (Day12)
				Day12.text = "ДЕНЬ12";
			if (Day13)
				Day13.text = "ДЕНЬ13";
			if (Day14)
				Day14.text = "ДЕНЬ14";

			if (CollectButton)
				CollectButton.text = "ВЗЯТЬ";
			if (GetGameProgress)
				GetGameProgress.text = "ВЗЯТЬ";

			if (ProgressText)
				ProgressText.text = "ВАШИ ДОСТИЖЕНИЯ В ИГРЕ";
			if (MapCycle)
				MapCycle.text = "РОТАЦИЯ:";
			// The leading spaces in the purchase labels and the trailing space after "ЗА" are part
			// of the texts.
			if (By66)
				By66.text = "  КУПИТЬ";
			if (By170)
				By170.text = "  КУПИТЬ";
			if (By550)
				By550.text = "  КУПИТЬ";
			if (By2000)
				By2000.text = "  КУПИТЬ";
			if (For1)
				For1.text = "ЗА ";
			if (For2)
				For2.text = "ЗА ";
			if (For3)
				For3.text = "ЗА ";
			if (For4)
				For4.text = "ЗА ";
			if (Free1)
				Free1.text = "4.99$ +5%БЕСПЛАТНО";

			if (Free2)
				Free2.text = "14.99$ +10%БЕСПЛАТНО";

			if (Free3)
				Free3.text = "49.99$ +17%БЕСПЛАТНО";
			if (WatchFreeVideoText)
				WatchFreeVideoText.text = "ПОСМОТРИ  ВИДЕО  И  ПОЛУЧИ  МОНЕТУ";


			if (ChooseRegionCaption)
				ChooseRegionCaption.text = "ВЫБОР МЕСТОПОЛОЖЕНИЯ";
			if (YouChooseLocation)
				YouChooseLocation.text = "Выбери свое местоположение:";
			if (LocationEU)
				LocationEU.text = "Европа, Россия";
			if (LocationAU)
				LocationAU.text = "Австралия";
			if (LocationBR)
				LocationBR.text = "Южная Америка";
			if (LocationJP)
				LocationJP.text = "Япония";
			if (LocationSA)
				LocationSA.text = "Азия";
			if (LocationUS)
				LocationUS.text = "Америка";
			if (FirstLoginEnter)
				FirstLoginEnter.text = "СОЗДАТЬ";
			if (FirstLoginSignIn)
				FirstLoginSignIn.text = "ВХОД";
			if (FirstLoginSignUp)
				FirstLoginSignUp.text = "РЕГА";
			if (ConfirmLogOutText)
				ConfirmLogOutText.text = "ТЫ УВЕРЕН \n ХОЧЕШЬ ВЫЙТИ ? ";
			if (ConfirmYes)
				ConfirmYes.text = "   ДА";
			if (ConfirmNo)
				ConfirmNo.text = "  НЕТ";
			// Long text that relies on the Text component's own wrapping. There are no "\n" breaks
			// in it.
			if (InvalidVersionText)
				InvalidVersionText.text = "Необходимо обновление. Текущая версия игры слишком старая, пожалуйста, обновите. Скачать новую версию из магазина";

			if (SignInText)
				SignInText.text = "ВХОД";
			if (SignInLoginText)
				SignInLoginText.text = "ВВЕДИТЕ ИМЯ:";
			if (SignInPasswordText)
				SignInPasswordText.text = "СОЗДАТЬ ПАРОЛЬ:";
			if (SignUpPasswordText)
				SignUpPasswordText.text = "СОЗДАТЬ ПАРОЛЬ:";
			if (SignInEnter)
				SignInEnter.text = "ВХОД";
			if (ConnectingPanelText)
				ConnectingPanelText.text = "СОЕДИНЕНИЕ";

			if (AddGoldCaptionText)
				AddGoldCaptionText.text = "БОЛЬШЕ МОНЕТ";


			if (FirstLoginLoginText)
				FirstLoginLoginText.text = "ПРИДУМАЙТЕ ОРИГИНАЛЬНОЕ ИМЯ";
			if (FirstLoginText)
				FirstLoginText.text = "СОЗДАНИЕ АККАУНТА";
	
			if (SignUpText)
				SignUpText.text = "РЕГИСТРАЦИЯ";
			if (SignUpLoginText)
				SignUpLoginText.text = "ВВЕДИТЕ ИМЯ:";
			if (SignUpConfirm)
				SignUpConfirm.text = "РЕГА";

			if (LogOutText)
				LogOutText.text = "АККАУНТ";	
			if (LoginText)
				LoginText.text = "ЛОГИН:";
			if (OldPasswordText)
				OldPasswordText.text = "ИМЯ В ИГРЕ:";
			if (PasswordText)
				PasswordText.text = "ПАРОЛЬ:";
			if (LogOutConfirmText)
				LogOutConfirmText.text = "      ВЫХОД";
			if (SaveAccOptions)
				SaveAccOptions.text = "    СОХР.";
	
			// In this block Clouds is assigned before OptionsSoundMusic. Order inside a block has
			// no effect, because each assignment is independent.
			if (OptionsCaption)
				OptionsCaption.text = "ОПЦИИ";
			if (OptionsLookSensevitySlider)
				OptionsLookSensevitySlider.text = "ЧУВСТВ. УПРАВЛЕНИЯ";
			if (Clouds)
				Clouds.text = "ОБЛАКА";
			if (OptionsSoundMusic)
				OptionsSoundMusic.text = "ЗВУК/МУЗЫКА";
			if (OptionsLang)
				OptionsLang.text = "ЯЗЫК";
			if (AccountOptions)
				AccountOptions.text = "ОПЦИИ АККАУНТА";

	
			if (TextureOfChunks)
				TextureOfChunks.text =  "НАБОР ТЕКСТУР";
			if (PlayerStatisticCaption)
				PlayerStatisticCaption.text = "СТАТИСТИКА ИГРОКА";
			if (PlayerStatisticCoins)
				PlayerStatisticCoins.text = "МОНЕТЫ";
			if (PlayerStatisticKills)
				PlayerStatisticKills.text = "КОЛИЧЕСТВО УБИЙСТВ:";
			if (PlayerStatisticHeadshots)
				PlayerStatisticHeadshots.text = "ХЕДШОТЫ:";
			if (PlayerStatisticDeaths)
				PlayerStatisticDeaths.text = "СМЕРТИ:";
			if (PlayerStatisticTotalGames)
				PlayerStatisticTotalGames.text = "ОБЩЕЕ КОЛИЧЕСТВО РАУНДОВ:";

			if (Rent1Day)
				Rent1Day.text = "1 ДЕНЬ";
			if (Rent5Days)
				Rent5Days.text = "5 ДНЕЙ";
			if (Rent14Days)
				Rent14Days.text = "14 ДНЕЙ";

			if (ShopDamage)
				ShopDamage.text = "Урон:";
			if (ShopAccuracy)
				ShopAccuracy.text = "Точность:";
			if (ShopSpeed)
				ShopSpeed.text = "Скорость:";
			if (MagazineCapacity)
				MagazineCapacity.text =  "Емкость магазина:";
			if (ShopSelect)
				ShopSelect.text =  "ВЫБРАТЬ";
			if (ShopSelected)
				ShopSelected.text = "ВЫБРАН";
			if (ShopLocked)
				ShopLocked.text = "ЗАКРЫТ";

	

			if (RoomsClosed)
				RoomsClosed.text = "ЗАКРЫТАЯ КОМНАТА";
			if (EnterPassw)
				EnterPassw.text =  "Введи пароль: ";
			if (EnterCloseRoom)
				EnterCloseRoom.text = "    ВХОД ";
			if (CloseDialog)
				CloseDialog.text = "  НАЗАД";

			if (CreateRooms)
				CreateRooms.text = "СОЗДАТЬ СЕРВЕР";
			if (CreatePanelMapName)
				CreatePanelMapName.text = "ИМЯ СЕРВЕРА:";
			if (CreatePanelModeText)
				CreatePanelModeText.text = "РЕЖИМ ИГРЫ:";
			if (CreatePanelMap)
				CreatePanelMap.text = "КАРТА:";
			if (CreatePanelMaxPlayers)
				CreatePanelMaxPlayers.text = "ИГРОКОВ:";
			if (CreatePanelPassw)
				CreatePanelPassw.text = "ПАРОЛЬ:";
			if (CreateStartButton)
				CreateStartButton.text = "СТАРТ";

			// Main menu buttons in Russian.
			if (PlayButton)
				PlayButton.text =  "ИГРАТЬ";
			if (ShopButton)
				ShopButton.text =  "МАГАЗ.";
			if (ExitButton)
				ExitButton.text =  "ВЫХОД";
			if (LBButton)
				LBButton.text  = "ТОП ИГРОКИ";
			if (QuickGameButton)
				QuickGameButton.text = "БЫСТР. ИГРА";
			if (ListRoomsButton)
				ListRoomsButton.text = "ВЫБОР ИГРЫ";

			if (PrimaryWeapoon)
				PrimaryWeapoon.text = "ОСНОВНОЕ";
			if (SecondaryWeapoon)
				SecondaryWeapoon.text = "ДОПОЛНИТ.";
			if (MeeleWeapoon)
				MeeleWeapoon.text = "БЛИЖНЕГО";
			if (ExplosivWeapoon)
				ExplosivWeapoon.text = "ВЗРЫВЧ.";
			if (SkinCharacter)
				SkinCharacter.text = "ПЕРСОНАЖИ";

			if (RoomsPanelLocation)
				RoomsPanelLocation.text = "БРАУЗЕР КОМНАТ";
			if (RoomsPanelMap)
				RoomsPanelMap.text =  "КАРТА:";
			if (RoomsPanelMode)
				RoomsPanelMode.text = "РЕЖИМ:";
			if (RoomsPanelPing)
				RoomsPanelPing.text = "ПИНГ:";
			if (RoomsPanelNameMap)
				RoomsPanelNameMap.text = "ИМЯ:";
			if (RoomsPanelPlayers)
				RoomsPanelPlayers.text = "ИГРОКОВ:";
			if (RoomsPanelRefreshButton)
				RoomsPanelRefreshButton.text = "ОБНОВ.";
			if (RoomsPanelCreateButton)
				RoomsPanelCreateButton.text =  "НОВЫЙ";
		
		}

		// The Ukrainian block. It covers the same fields as the other two, some in a different
		// order.
		if (GameInfo.Lang == "UA") {
			if (MoreGold)
				MoreGold.text = "БІЛЬШЕ ЗОЛОТА";
			if (RatePanelText)
				RatePanelText.text = "Залиште позитивний відгук:";
			if (AlreadyRate)
				AlreadyRate.text = "Я вже залишив відгук";
			if (LBNum)
				LBNum.text = "ПОЗИЦІЯ:";
			if (LBName)
				LBName.text = "ІМ'Я:";
			if (LBKills)
				LBKills.text = "ВБИВ:";
			if (DailyBonus)
				DailyBonus.text = "МАРАФОН ПРИЗІВ";
			if (DailyBonusDescr)
				DailyBonusDescr.text = "ПОВЕРТАЙТЕСЬ ЗАВТРА ТА ОТРИМАЙТЕ ВИНАГОРОДУ!";

			if (Day1)
				Day1.text = "ДЕНЬ 1";
			if (Day2)
				Day2.text = "ДЕНЬ 2";
			if (Day3)
				Day3.text = "ДЕНЬ 3";
			if (Day4)
				Day4.text = "ДЕНЬ 4";
			if (Day5)
				Day5.text = "ДЕНЬ 5";
			if (Day6)
				Day6.text = "ДЕНЬ 6";
			if (Day7)
				Day7.text = "ДЕНЬ 7";

			if (Day8)
				Day8.text = "ДЕНЬ 8";
			if (Day9)
				Day9.text = "ДЕНЬ 9";
			if (Day10)
				Day10.text = "ДЕНЬ10";
			if (Day11)
				Day11.text = "ДЕНЬ11";
			if (Day12)
				Day12.text = "ДЕНЬ12";
			if (Day13)
				Day13.text = "ДЕНЬ13";
			if (Day14)
				Day14.text = "ДЕНЬ14";

			if (CollectButton)
				CollectButton.text = "ВЗЯТИ";
			if (GetGameProgress)
				GetGameProgress.text = "ВЗЯТИ";

			// Progress and shop purchase labels, with the same padding conventions as the RU
			// block.
			if (ProgressText)
				ProgressText.text = "ТВОЇ ДОССЯГНЕННЯ В ГРІ";
			if (MapCycle)
				MapCycle.text = "РОТАЦІЯ:";
			if (By66)
				By66.text = "  КУПИТИ";
			if (By170)
				By170.text = "  КУПИТИ";
			if (By550)
				By550.text = "  КУПИТИ";
			if (By2000)
				By2000.text = "  КУПИТИ";
			if (For1)
				For1.text = "ЗА ";
			if (For2)
				For2.text = "ЗА ";
			if (For3)
				For3.text = "ЗА ";
			if (For4)
				For4.text = "ЗА ";
			if (Free1)
				Free1.text = "4.99$ +5%БЕЗКОШТОВНО";

			if (Free2)
				Free2.text = "14.99$ +10%БЕЗКОШТОВНО";

			if (Free3)
				Free3.text = "49.99$ +17%БЕЗКОШТОВНО";

			if (WatchFreeVideoText)
				WatchFreeVideoText.text = "ПЕРЕГЛЯНЬ  ВІДЕО І ОТРИМАЙ  МОНЕТУ";


			if (ChooseRegionCaption)
				ChooseRegionCaption.text = "ОБРАННЯ РОЗТАШУВАННЯ";
			if (YouChooseLocation)
				YouChooseLocation.text = "Обери своє місце розташування:";
			if (LocationEU)
				LocationEU.text = "Європа,Укріїна ";
			if (LocationAU)
				LocationAU.text = "Австралія";
			if (LocationBR)
				LocationBR.text = "Америка";
			if (LocationJP)
				LocationJP.text = "Японія";
			if (LocationSA)
				LocationSA.text = "Азія";
			if (LocationUS)
				LocationUS.text = "Північна Америка";
			// Location names are set for UA using the same six fields as the other blocks, each
			// holding its own literal.
			if (FirstLoginEnter)
				FirstLoginEnter.text = "ВХІД";
			if (FirstLoginSignIn)
				FirstLoginSignIn.text = "ВХІД";
			if (FirstLoginSignUp)
				FirstLoginSignUp.text = "РЕГА";
			if (ConfirmLogOutText)
				ConfirmLogOutText.text = "ТИ ВПЕВНЕНИЙ \n ХОЧЕШ ВИЙТИ ? ";
			if (ConfirmYes)
				ConfirmYes.text = "  ТАК";
			if (ConfirmNo)
				ConfirmNo.text = "   НІ";
			if (InvalidVersionText)
				InvalidVersionText.text = "Необхідно оновлення. Поточна версія гри занадто стара, будь ласка, поновіть .. Завантажити нову версію з магазину";

			if (SignInText)
				SignInText.text = "ВХІД";
			if (SignInLoginText)
				SignInLoginText.text = "ВВЕДІТЬ ІМ'Я:";
			if (SignInPasswordText)
				SignInPasswordText.text = "СТВОРИТИ ПАРОЛЬ:";
			if (SignUpPasswordText)
				SignUpPasswordText.text = "СТВОРИТИ ПАРОЛЬ:";
			if (SignInEnter)
				SignInEnter.text = "ВХІД";
			if (ConnectingPanelText)
				ConnectingPanelText.text = "З'ЄДНАННЯ";

			if (AddGoldCaptionText)
				AddGoldCaptionText.text = "БІЛЬШЕ МОНЕТ";


			if (FirstLoginLoginText)
				FirstLoginLoginText.text = "ПРИДУМАЙ ІМ'Я";
			if (FirstLoginText)
				FirstLoginText.text = "ВВЕДІТЬ ІМ'Я:";
	
			if (SignUpText)
				SignUpText.text = "РЕЄСТРАЦІЯ";
			if (SignUpLoginText)
				SignUpLoginText.text = "ВВЕДІТЬ ІМ'Я:";
			if (SignUpConfirm)
				SignUpConfirm.text = "РЕЄСТРАЦІЯ";

			if (LogOutText)
				LogOutText.text = "ЭКАУНТ";	
			if (LoginText)
				LoginText.text = "ЛОГІН:";
			if (OldPasswordText)
				OldPasswordText.text = "ІГРОВЕ ІМ'Я:";
			if (PasswordText)
				PasswordText.text = "ПАРОЛЬ:";
			if (LogOutConfirmText)
				LogOutConfirmText.text = "      ВИХІД";
			if (SaveAccOptions)
				SaveAccOptions.text = " ЗБЕРІГТИ";
	
			if (OptionsCaption)
				OptionsCaption.text = "ОПЦІЇ";
			// QuickGameButton and ListRoomsButton are set here among the options captions rather
			// than with the main menu buttons. The result is the same because the assignments are
			// independent.
			if (QuickGameButton)
				QuickGameButton.text = "ШВИД. ГРА";
			if (ListRoomsButton)
				ListRoomsButton.text = "ВИБІР ГРИ";
			if (OptionsLookSensevitySlider)
				OptionsLookSensevitySlider.text = "ЧУТЛ. УПРАВЛІННЯ";
			if (OptionsSoundMusic)
				OptionsSoundMusic.text = "ЗВУК/МУЗИКА";
			if (Clouds)
				Clouds.text = "ОБЛАКА";
			if (OptionsLang)
				OptionsLang.text = "МОВА";
			if (AccountOptions)
				AccountOptions.text = "ОПЦІЇ АКАУНТА";

	
			if (TextureOfChunks)
				TextureOfChunks.text = "НАБІР ТЕКСТУР";
			if (PlayerStatisticCaption)
				PlayerStatisticCaption.text = "СТАТИСТИКА ГРАВЦЯ";
			if (PlayerStatisticCoins)
				PlayerStatisticCoins.text = "МОНЕТИ";
			if (PlayerStatisticKills)
				PlayerStatisticKills.text = "КІЛЬКІСТЬ ВБИВСТВ:";
			if (PlayerStatisticHeadshots)
				PlayerStatisticHeadshots.text = "ХЕДШОТИ:";
			if (PlayerStatisticDeaths)
				PlayerStatisticDeaths.text = "ЗАГИБЕЛІ:";
			if (PlayerStatisticTotalGames)
				PlayerStatisticTotalGames.text = "ЗАГАЛЬНА КІЛЬКІСТЬ РАУНДІВ:";

			if (Rent1Day)
				Rent1Day.text = "1 ДЕНЬ";
			if (Rent5Days)
				Rent5Days.text = "5 ДНІВ";
			if (Rent14Days)
				Rent14Days.text = "14 ДНІВ";

			// Shop stat labels. ShopDamage holds the same text in RU and UA, matching DamageRu and
			// DamageUA above.
			if (ShopDamage)
				ShopDamage.text = "Урон:";
			if (ShopAccuracy)
				ShopAccuracy.text = "Точність:";
			if (ShopSpeed)
				ShopSpeed.text = "Швидкість:";
			if (MagazineCapacity)
				MagazineCapacity.text =  "Ємність магазина:";
			if (ShopSelect)
				ShopSelect.text =  "ВИБРАТИ";
			if (ShopSelected)
				ShopSelected.text = "ВИБРАНО";
			if (ShopLocked)
				ShopLocked.text = "ЗАКРИТ";

	

			if (RoomsClosed)
				RoomsClosed.text = "ЗАКРИТА КІМНАТА";
			if (EnterPassw)
				EnterPassw.text =  "Ввести пароль: ";
			if (EnterCloseRoom)
				EnterCloseRoom.text = "    ВХІД ";
			if (CloseDialog)
				CloseDialog.text = "  НАЗАД";

			if (CreateRooms)
				CreateRooms.text = "СТВОРИТИ СЕРВЕР";
			if (CreatePanelMapName)
				CreatePanelMapName.text = "ІМ'Я СЕРВЕРА:";
			if (CreatePanelModeText)
				CreatePanelModeText.text = "РЕЖИМ ГРИ:";
			if (CreatePanelMap)
				CreatePanelMap.text = "КАРТА:";
			if (CreatePanelMaxPlayers)
				CreatePanelMaxPlayers.text = "ГРАВЦІВ:";
			if (CreatePanelPassw)
				CreatePanelPassw.text = "ПАРОЛЬ:";
			if (CreateStartButton)
				CreateStartButton.text = "СТАРТ";

			// Main menu buttons in Ukrainian.
			if (PlayButton)
				PlayButton.text =  "ГРАТИ";
			if (ShopButton)
				ShopButton.text =  "КУПИТИ";
			if (ExitButton)
				ExitButton.text =  "ВИХІД";
			if (LBButton)
				LBButton.text  = "ТОП ГРАВЦІ";

			if (PrimaryWeapoon)
				PrimaryWeapoon.text = "ОСНОВНЕ";
			if (SecondaryWeapoon)
				SecondaryWeapoon.text = "ВТОРИННЕ";
			if (MeeleWeapoon)
				MeeleWeapoon.text = "ХОЛОДНА";
			if (ExplosivWeapoon)
				ExplosivWeapoon.text = "ВИБУХ.";

			if (SkinCharacter)
				SkinCharacter.text = "ПЕРСОНАЖИ";

			if (RoomsPanelLocation)
				RoomsPanelLocation.text = "БРАУЗЕР КІМНАТ";
			if (RoomsPanelMap)
				RoomsPanelMap.text =  "КАРТА:";
			if (RoomsPanelMode)
				RoomsPanelMode.text = "РЕЖИМ:";
			if (RoomsPanelPing)
				RoomsPanelPing.text = "ПІНГ:";
			if (RoomsPanelNameMap)
				RoomsPanelNameMap.text = "ІМ'Я:";
			if (RoomsPanelPlayers)
				RoomsPanelPlayers.text = "ГРАВЦІВ:";
			if (RoomsPanelRefreshButton)
				RoomsPanelRefreshButton.text = "ОНОВИТИ";
			// The last assignment of the UA block. After it the method ends, and nothing resets
			// labels that belong to the other languages.
			if (RoomsPanelCreateButton)
				RoomsPanelCreateButton.text =  "НОВИЙ";
		}
	}

}
