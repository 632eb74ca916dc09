/*
 * Holds a fixed, in-code table of the game's UI and tutorial texts and returns the text for a
 * given string ID in the current language. The nested eStringID enum names every text, and
 * eLanguage names the languages. Translations maps each ID to a small dictionary of per-language
 * strings, built once when the class is first touched. GetString reads the current language from
 * LocalizedString.CurLanguage on every call, so a language switch takes effect on the next lookup
 * with nothing to rebuild here. When the current language has no text for an ID, the English text
 * is returned instead.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Only static members live here, so callers use the class name directly and no instance state is
/// involved.
/// </summary>
public class LocalizedStringCollection
{
	/// <summary>
	/// Keys of Translations. Values are given explicitly, so the numbers stay the same if members
	/// are moved. Every member from 1 to 65 has an entry in the table, and a new member needs one
	/// too, or GetString throws when asked for it.
	/// </summary>
	public enum eStringID {

		/// <summary>
		/// None has no entry in Translations, so passing it to GetString throws
		/// KeyNotFoundException rather than returning an empty or null string.
		/// </summary>
		None=0,
		ID_MAIN_MENU 								= 1 ,
		ID_EXIT 									= 2 ,
		ID_SHOW_ACHIEVEMENTS 						= 3 ,
		ID_SHOW_SOCIAL_RESULTS_ONLY					= 4 ,
		ID_SIGN_IN_NONCAPITAL						= 5 ,
		ID_BEST_TIMES								= 6 ,
		ID_CURRENT_EVENT							= 7 ,
		ID_CHAMPIONSHIP 							= 8 ,
		ID_EVENT									= 9 ,
		ID_PLAY										= 10,
		ID_OPTIONS									= 11,
		ID_MSG_USER_NOT_LOGGED_IN_ONLINE_FEATURES_DIABLED	= 12,
		ID_FOLLOW_US								= 13,
		ID_YOUR_BEST_TIME							= 14,
		ID_THROTTLE									= 15,
		ID_DIFFICULTY								= 16,
		ID_AUTOMATIC								= 17,
		ID_MSG_TAKE_IT_EASY							= 18,
		ID_RIDER_BIKE_SETUP							= 19,
		ID_POWER									= 20,
		ID_MAXSPEED									= 21,
		ID_WEIGHT									= 22,
		ID_TRACTION									= 23,
		ID_HANDLING									= 24,
		ID_BRAKES									= 25,
		ID_MSG_LIKE_THIS_BIKE						= 26,
		ID_MSG_LIKE_THIS_BIKE_2						= 27,
		ID_LOADING									= 28,
		ID_ROUND									= 29,
		ID_RESTART									= 30,
		ID_RESTART_ROUND							= 31,
		ID_NEXT_ROUND								= 32,
		ID_CONTINUE									= 33,
		ID_CONTINUE_RACE							= 34,
		ID_TAKE_PICTURE								= 35,
		ID_YOUR_RANK								= 36,
		ID_MSG_PLEASE_COMPLETE_ALL_EVENTS_CHAMPIONSHIP		= 37,
		ID_YOUR_TIME								= 38,
		ID_ROUND_TIMES								= 39,
		ID_EVENT_TIME								= 40,
		ID_NO_THANKS								= 41,
		ID_SOUNDS_GOOD								= 42,
		ID_THANK_YOU								= 43,
		ID_PURCHASER_MESSAGE						= 44,
		ID_THANK_YOU_SO_MUCH_IN_ADVANCE				= 45,
		ID_CONTROLLER								= 46,
		ID_TOUCH_BUTTONS							= 47,
		ID_MSG_GAMEPAD_SUPPORT						= 48,
		ID_TUT_STICK_LEFT_RIGHT						= 49,
		ID_TUT_THIS_MEANS_GAS						= 50,
		ID_TUT_SLOW_DOWN_SIGN						= 51,
		ID_TUT_USE_STUNT_BUTTONS					= 52,
		ID_TUT_SOME_OBSTACLES_REQUIRE				= 53,
		ID_TUT_THATS_IT								= 54,
		ID_TUT2_BUMPS								= 55,
		ID_TUT2_WHEELING							= 56,
		ID_INPUT_PLEASE_SELECT_TYPE_OF_GAMEPAD		= 57,
		ID_INPUT_KEYBOARD_ALWAYS_ENABLED_BY_DEFAULT	= 58,
		ID_TUT_YOUCANFLY_ANOTHERLOCATION_TAPPING_WORLDMAP_LOGOS	= 59,
		ID_MENU_UNLOCKALL_LEVELS					= 60,
		/// <summary>
		/// Its value follows ID_MENU_UNLOCKALL_LEVELS, while its Translations entry sits next to
		/// ID_MSG_LIKE_THIS_BIKE_2. Lookups go by key, so neither the enum order nor the table
		/// order changes any result.
		/// </summary>
		ID_MSG_LIKE_THIS_BIKE_3						= 61,
		ID_MSG_LIKE_THIS_BIKE_4						= 62,
		ID_OPTION_USE_GYROSCOPE						= 63,
		ID_ENGINE_2STROKES							= 64,
		ID_ENGINE_4STROKES							= 65,

	}
	
	/// <summary>
	/// Languages an entry can carry. None=0 is also the value an unassigned eLanguage field holds.
	/// </summary>
	public enum eLanguage
	{
		/// <summary>
		/// No entry carries None, so a current language of None takes the English fallback in
		/// GetString.
		/// </summary>
		None=0,
		English=1,
		Spanish=2,
		/// <summary>
		/// French is declared, but no entry in Translations has a French text, so with French
		/// selected every lookup returns English. French texts only need extra {eLanguage.French,
		/// "..."} pairs inside the entries.
		/// </summary>
		French=3,
	}
	
	/// <summary>
	/// The outer key is the string ID and the inner key is the language. The collection initializer
	/// calls Add for each pair, so a repeated ID, or a repeated language inside one entry, throws
	/// ArgumentException during static initialization. That appears as TypeInitializationException
	/// on first use of the class. Every entry supplies English, which GetString relies on as its
	/// fallback, and Spanish is the only other language present. The field is public and not
	/// readonly, so other code can read or replace entries directly and skip the fallback. Texts
	/// containing \n breaks or a leading space, as in ID_MSG_TAKE_IT_EASY, are returned exactly as
	/// written.
	/// </summary>
	public static Dictionary<eStringID, Dictionary<eLanguage, string>> Translations 	= new Dictionary<eStringID, Dictionary<eLanguage, string>>() {
		
		{
			eStringID.ID_MAIN_MENU, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "MAIN MENU"}, 
				{eLanguage.Spanish, "MENÚ PRINCIPAL"},}
		},

		{
			eStringID.ID_EXIT, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "EXIT"}, 
				{eLanguage.Spanish, "SALIR"},}
		},

		{
			eStringID.ID_SHOW_ACHIEVEMENTS, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "SHOW ACHIEVEMENTS"}, 
				{eLanguage.Spanish, "MOSTRAR LOGROS"},}
		},

		{
			eStringID.ID_SHOW_SOCIAL_RESULTS_ONLY, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "SHOW SOCIAL RESULTS ONLY"}, 
				{eLanguage.Spanish, "RESULTADOS SOCIALES SOLO"},}
		},

		{
			eStringID.ID_SIGN_IN_NONCAPITAL, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Sign In..."}, 
				{eLanguage.Spanish, "Identificar..."},}
		},

		{
			eStringID.ID_BEST_TIMES, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "BEST TIMES"}, 
				{eLanguage.Spanish, "TOP TIEMPOS"},}
		},

		{
			eStringID.ID_CURRENT_EVENT, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "CURRENT EVENT"}, 
				{eLanguage.Spanish, "EVENTO ACTUAL"},}
		},

		{
			eStringID.ID_CHAMPIONSHIP, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "CHAMPIONSHIP"}, 
				{eLanguage.Spanish, "CAMPEONATO"},}
		},

		{
			eStringID.ID_EVENT, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "EVENT"}, 
				{eLanguage.Spanish, "EVENTO"},}
		},

		{
			eStringID.ID_PLAY, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "PLAY"}, 
				{eLanguage.Spanish, "JUGAR"},}
		},

		{
			eStringID.ID_OPTIONS, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "OPTIONS"}, 
				{eLanguage.Spanish, "OPCIONES"},}
		},

		{
			eStringID.ID_MSG_USER_NOT_LOGGED_IN_ONLINE_FEATURES_DIABLED, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "User not logged in. Online features like leaderboards\nand achievements won't be available"}, 
				{eLanguage.Spanish, "El usuario no se ha identificado. Las funcionalidades\nonline como los logros no estarán disponibles"},}
		},

		{
			eStringID.ID_FOLLOW_US, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Follow us..."}, 
				{eLanguage.Spanish, "Síguenos en..."},}
		},

		{
			eStringID.ID_YOUR_BEST_TIME, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "YOUR BEST TIME"}, 
				{eLanguage.Spanish, "TU MEJOR TIEMPO"},}
		},

		{
			eStringID.ID_THROTTLE, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "THROTTLE"}, 
				{eLanguage.Spanish, "ACELERADOR"},}
		},

		{
			eStringID.ID_DIFFICULTY, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "DIFFICULTY"}, 
				{eLanguage.Spanish, "DIFICULTAD"},}
		},

		{
			eStringID.ID_AUTOMATIC, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "AUTOMATIC"}, 
				{eLanguage.Spanish, "AUTOMÁTICO"},}
		},

		{
			eStringID.ID_MSG_TAKE_IT_EASY, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, " Take it easy, I´m a baby"}, 
				{eLanguage.Spanish, "Con calma, soy un bebé"},}
		},

		{
			eStringID.ID_RIDER_BIKE_SETUP, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "RIDER & BIKE SETUP"}, 
				{eLanguage.Spanish, "SELECCIÓN DE MOTO"},}
		},

		{
			eStringID.ID_POWER, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "POWER"}, 
				{eLanguage.Spanish, "POTENCIA"},}
		},

		{
			eStringID.ID_MAXSPEED, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "MAX SPEED"}, 
				{eLanguage.Spanish, "VELOCIDAD"},}
		},

		{
			eStringID.ID_WEIGHT, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "WEIGHT"}, 
				{eLanguage.Spanish, "PESO"},}
		},

		{
			eStringID.ID_TRACTION, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "TRACTION"}, 
				{eLanguage.Spanish, "TRACCIÓN"},}
		},

		{
			eStringID.ID_HANDLING, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "HANDLING"}, 
				{eLanguage.Spanish, "MANEJO"},}
		},

		{
			eStringID.ID_BRAKES, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "BRAKES"}, 
				{eLanguage.Spanish, "FRENOS"},}
		},

		{
			eStringID.ID_MSG_LIKE_THIS_BIKE, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Like this bike?"}, 
				{eLanguage.Spanish, "Te gusta la moto?"},}
		},

		{
			eStringID.ID_MSG_LIKE_THIS_BIKE_2, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Getting a 'like' in Facebook would really help us..."}, 
				{eLanguage.Spanish, "Un 'like' en Facebook nos ayudaría..."},}
		},

		{
			eStringID.ID_MSG_LIKE_THIS_BIKE_3, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Please, review our game to unlock it..."}, 
				{eLanguage.Spanish, "Por favor, opina sobre nuestro juego..."},}
		},

		{
			eStringID.ID_LOADING, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Loading..."}, 
				{eLanguage.Spanish, "Cargando..."},}
		},

		{
			eStringID.ID_ROUND, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "ROUND"}, 
				{eLanguage.Spanish, "RONDA"},}
		},

		{
			eStringID.ID_RESTART, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "RESTART"}, 
				{eLanguage.Spanish, "REINICIAR"},}
		},

		{
			eStringID.ID_RESTART_ROUND, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "RESTART ROUND"}, 
				{eLanguage.Spanish, "REINICIAR RONDA"},}
		},

		{
			eStringID.ID_NEXT_ROUND, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "NEXT ROUND"}, 
				{eLanguage.Spanish, "SIG. RONDA"},}
		},

		{
			eStringID.ID_CONTINUE, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "CONTINUE"}, 
				{eLanguage.Spanish, "CONTINUAR"},}
		},

		{
			eStringID.ID_CONTINUE_RACE, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "CONTINUE RACE"}, 
				{eLanguage.Spanish, "CONT. CARRERA"},}
		},

		{
			eStringID.ID_TAKE_PICTURE, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "TAKE PICTURE"}, 
				{eLanguage.Spanish, "TOMAR FOTO"},}
		},

		{
			eStringID.ID_YOUR_RANK, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "YOUR RANK"}, 
				{eLanguage.Spanish, "TU PUESTO"},}
		},

		{
			eStringID.ID_MSG_PLEASE_COMPLETE_ALL_EVENTS_CHAMPIONSHIP, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Please complete all events in the calendar to see your championship results..."}, 
				{eLanguage.Spanish, "Completa todos los eventos del calendario para ver resultados del campeonato..."},}
		},

		{
			eStringID.ID_YOUR_TIME, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "YOUR TIME"}, 
				{eLanguage.Spanish, "TU TIEMPO"},}
		},

		{
			eStringID.ID_ROUND_TIMES, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "ROUND TIMES"}, 
				{eLanguage.Spanish, "TIEMPOS/RONDA"},}
		},

		{
			eStringID.ID_EVENT_TIME, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "EVENT TIME"}, 
				{eLanguage.Spanish, "TIEMPO EVENTO"},}
		},

		{
			eStringID.ID_NO_THANKS, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "NO, THANKS"}, 
				{eLanguage.Spanish, "NO, GRACIAS"},}
		},

		{
			eStringID.ID_SOUNDS_GOOD, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "SOUNDS GOOD"}, 
				{eLanguage.Spanish, "SUENA BIEN"},}
		},

		{
			eStringID.ID_THANK_YOU, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "THANK YOU!"}, 
				{eLanguage.Spanish, "GRACIAS !"},}
		},

		{
			eStringID.ID_PURCHASER_MESSAGE, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "The Enduro Legends Pass grants you access to all events in the game, with no restrictions.\n\n\nIn addition to that, if you throw a few cents to us, you'll help funding the development of new events, bikes, competitions and a real-time multiplayer racing mode."}, 
				{eLanguage.Spanish, "El pase Enduro Legends te garantiza acceso a todos los eventos del juego, sin restricciones.\n\n\nAdemás, si nos regalas unos pocos céntimos, estarás ayudando al desarrollo de nuevos eventos, motos, competiciones y un modo de juego multijugador en tiempo real."},}
		},

		{
			eStringID.ID_THANK_YOU_SO_MUCH_IN_ADVANCE, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Thank you so much in advance,\n\nThe ElviTro team"}, 
				{eLanguage.Spanish, "Muchísimas gracias de antemano,\n\nEl equipo de ElviTro"},}
		},

		{
			eStringID.ID_CONTROLLER, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "CONTROLLER"}, 
				{eLanguage.Spanish, "CONTROLES"},}
		},

		{
			eStringID.ID_TOUCH_BUTTONS, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "TOUCH BUTTONS"}, 
				{eLanguage.Spanish, "BOTONES TÁCTILES"},}
		},

		{
			eStringID.ID_MSG_GAMEPAD_SUPPORT, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Please NOTE: Gamepad support is experimental and might not work properly with all devices."}, 
				{eLanguage.Spanish, "Nota: El soporte para gamepads está en fase experimental y podría no funcionar bien con todos los dispositivos."},}
		},

		{
			eStringID.ID_TUT_STICK_LEFT_RIGHT, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "STICK to lean LEFT and RIGHT"}, 
				{eLanguage.Spanish, "PALANCA = inclinar IZDA y DCHA"},}
		},

		{
			eStringID.ID_TUT_THIS_MEANS_GAS, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "This sign means GAS!"}, 
				{eLanguage.Spanish, "Esta señal indica: GAS!"},}
		},

		{
			eStringID.ID_TUT_SLOW_DOWN_SIGN, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "SLOW DOWN when you see this sign..."}, 
				{eLanguage.Spanish, "FRENA cuando vea esta señal..."},}
		},

		{
			eStringID.ID_TUT_USE_STUNT_BUTTONS, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Use STUNT buttons when airborne, or lean to make backflips and frontflips..."}, 
				{eLanguage.Spanish, "Usa los botones de ACROBACIAS cuando esté en el aire o inclínese para hacer mortales..."},}
		},

		{
			eStringID.ID_TUT_SOME_OBSTACLES_REQUIRE, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Some obstacles require wheeling the bike and leaning forward to exit..."}, 
				{eLanguage.Spanish, "Algunos obstaculos requieren levantar la rueda al entrar, e inclinarse al salir"},}
		},

		{
			eStringID.ID_TUT_THATS_IT, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "And that's it... enjoy!"}, 
				{eLanguage.Spanish, "Y eso es todo... diviértete!"},}
		},

		{
			eStringID.ID_TUT2_BUMPS, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "In bumps, you'll be much faster if you land downhill... Watch your speed!"}, 
				{eLanguage.Spanish, "En las bañeras, intenta caer cuesta abajo. Serás mucho más rapido!"},}
		},

		{
			eStringID.ID_TUT2_WHEELING, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Wheeling will make you faster at obstacles like tree trunks..."}, 
				{eLanguage.Spanish, "En obstáculos como los troncos, es más rápido ir a una rueda..."},}
		},

		{
			eStringID.ID_INPUT_PLEASE_SELECT_TYPE_OF_GAMEPAD, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Please select the kind of controller mappings you want to use:"}, 
				{eLanguage.Spanish, "Por favor, seleccione el tipo de mappings que quiere utilizar:"},}
		},

		{
			eStringID.ID_INPUT_KEYBOARD_ALWAYS_ENABLED_BY_DEFAULT, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "* Keyboard support is always enabled by default"}, 
				{eLanguage.Spanish, "* El soporte a teclado está siempre disponible"},}
		},

		{
			eStringID.ID_TUT_YOUCANFLY_ANOTHERLOCATION_TAPPING_WORLDMAP_LOGOS, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "* Fly to other locations by tapping on the Event Logos"}, 
				{eLanguage.Spanish, "* Vuela a otros lugares pulsando sobre los logos de los eventos"},}
		},

		{
			eStringID.ID_MENU_UNLOCKALL_LEVELS, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Unlock all levels"}, 
				{eLanguage.Spanish, "Desbloquear todo"},}
		},

		{
			eStringID.ID_MSG_LIKE_THIS_BIKE_4, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "The Enduro Legends pass unlocks it..."}, 
				{eLanguage.Spanish, "El pase Enduro Legends la desbloquea..."},}
		},

		{
			eStringID.ID_OPTION_USE_GYROSCOPE, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "Use Accelerometer/Gyroscope to control bike leaning"}, 
				{eLanguage.Spanish, "Controlar inclinación de la moto con Acelerómetro"},}
		},

		{
			eStringID.ID_ENGINE_2STROKES, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "2-STROKES"}, 
				{eLanguage.Spanish, "2-TIEMPOS"},}
		},

		{
			eStringID.ID_ENGINE_4STROKES, new Dictionary<eLanguage, string>{ 
				{eLanguage.English, "4-STROKES"}, 
				{eLanguage.Spanish, "4-TIEMPOS"},}
		},

	};
	
	/// <summary>
	/// Returns the text for pID in LocalizedString.CurLanguage, or the English text when that
	/// language is missing for this ID. Example: with CurLanguage = Spanish and pID = ID_PLAY it
	/// returns "JUGAR", and with CurLanguage = French it returns "PLAY". A pID with no table entry,
	/// such as None, throws KeyNotFoundException because the outer lookup is not guarded. Nothing
	/// is cached, so each call costs two or three dictionary lookups.
	/// </summary>
	public static string GetString(eStringID pID)
	{
		// The indexer is used rather than TryGetValue, so an ID with no entry fails here with an
		// exception instead of producing null further on.
		Dictionary<eLanguage, string> stringLangs = Translations[pID];
		// ContainsKey followed by the indexer costs two lookups for a present language. The
		// English branch below assumes the entry has English, which every entry in the table does;
		// an entry without it would throw KeyNotFoundException whenever the current language is
		// also missing.
		if (stringLangs.ContainsKey(LocalizedString.CurLanguage))
			return stringLangs[LocalizedString.CurLanguage];
		else
			return stringLangs[eLanguage.English];	// fall back in case the language has no translation
	}
}
