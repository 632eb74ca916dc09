/*
 * Gathers the text identifiers for achievements and leaderboards as named constants, so callers
 * refer to a field name instead of repeating the literal text. Each field stands alone, with no
 * shared state, no method and no required call order. Names follow one pattern: an achievement_ or
 * leaderboard_ prefix, then a place or feat, with a double underscore before a placing or
 * perfect_round.
 */
using UnityEngine;

namespace WorldEnduroRally
{
    /// <summary>
    /// Being static, the class cannot be instantiated, and its fields are reached as
    /// GPGSIds.fieldName. Because each field is const, the compiler copies its value into every
    /// referencing call site, so an edited value reaches another assembly only after that assembly
    /// is recompiled.
    /// </summary>
    public static class GPGSIds
    {
        /// <summary>
        /// Fields are in no sorted order, and achievement and leaderboard entries are interleaved,
        /// so look a value up by name, not by position.
        /// </summary>
        public const string achievement_san_francisco__3rd = "<achievement_san_francisco__3rd_id>";
        public const string achievement_australia__perfect_round = "<achievement_australia__perfect_round_id>";
        /// <summary>
        /// Leaderboard fields come one per place plus one for the championship; each name ends in
        /// _leaderboard, with a double underscore before it in the championship one.
        /// </summary>
        public const string leaderboard_spain_leaderboard = "<leaderboard_spain_leaderboard_id>";
        public const string achievement_san_francisco__2nd = "<achievement_san_francisco__2nd_id>";
        public const string leaderboard_championship__leaderboard = "<leaderboard_championship__leaderboard_id>";
        public const string leaderboard_yosemite_leaderboard = "<leaderboard_yosemite_leaderboard_id>";
        public const string leaderboard_iguazu_leaderboard = "<leaderboard_iguazu_leaderboard_id>";
        public const string achievement_argentina__3rd = "<achievement_argentina__3rd_id>";
        public const string leaderboard_argentina_leaderboard = "<leaderboard_argentina_leaderboard_id>";
        /// <summary>
        /// Feat achievements sit among the place ones: first_stunt, first_backflip,
        /// first_frontflip, backflip_2x and frontflip_2x, plus first_medal and two tutorial
        /// entries.
        /// </summary>
        public const string achievement_first_stunt = "<achievement_first_stunt_id>";
        public const string leaderboard_australia_leaderboard = "<leaderboard_australia_leaderboard_id>";
        public const string achievement_argentina__2nd = "<achievement_argentina__2nd_id>";
        public const string achievement_yosemite__perfect_round = "<achievement_yosemite__perfect_round_id>";
        /// <summary>
        /// Each of the eight places (san_francisco, australia, argentina, yosemite, spain, cancun,
        /// china, iguazu) has four achievements: 1st, 2nd, 3rd and perfect_round.
        /// </summary>
        public const string achievement_spain__1st = "<achievement_spain__1st_id>";
        public const string achievement_cancun__perfect_round = "<achievement_cancun__perfect_round_id>";
        public const string achievement_backflip_2x = "<achievement_backflip_2x_id>";
        public const string achievement_argentina__perfect_round = "<achievement_argentina__perfect_round_id>";
        public const string achievement_australia__1st = "<achievement_australia__1st_id>";
        public const string achievement_yosemite__1st = "<achievement_yosemite__1st_id>";
        /// <summary>
        /// The championship has only the three placings, 1st, 2nd and 3rd, and no perfect_round
        /// entry.
        /// </summary>
        public const string achievement_championship__1st = "<achievement_championship__1st_id>";
        public const string achievement_china__1st = "<achievement_china__1st_id>";
        public const string achievement_iguazu__perfect_round = "<achievement_iguazu__perfect_round_id>";
        public const string achievement_cancun__1st = "<achievement_cancun__1st_id>";
        public const string achievement_complete_tutorial_level_2 = "<achievement_complete_tutorial_level_2_id>";
        public const string achievement_first_frontflip = "<achievement_first_frontflip_id>";
        public const string achievement_spain__3rd = "<achievement_spain__3rd_id>";
        public const string leaderboard_cancun_leaderboard = "<leaderboard_cancun_leaderboard_id>";
        public const string achievement_cancun__2nd = "<achievement_cancun__2nd_id>";
        public const string achievement_spain__2nd = "<achievement_spain__2nd_id>";
        public const string achievement_china__perfect_round = "<achievement_china__perfect_round_id>";
        public const string achievement_australia__3rd = "<achievement_australia__3rd_id>";
        public const string achievement_yosemite__3rd = "<achievement_yosemite__3rd_id>";
        public const string achievement_first_backflip = "<achievement_first_backflip_id>";
        public const string achievement_australia__2nd = "<achievement_australia__2nd_id>";
        public const string achievement_china__3rd = "<achievement_china__3rd_id>";
        public const string achievement_yosemite__2nd = "<achievement_yosemite__2nd_id>";
        public const string achievement_san_francisco__perfect_round = "<achievement_san_francisco__perfect_round_id>";
        public const string achievement_cancun__3rd = "<achievement_cancun__3rd_id>";
        public const string achievement_championship__2nd = "<achievement_championship__2nd_id>";
        /// <summary>
        /// complete_tutorial and complete_tutorial_level_2 are separate constants with different
        /// values.
        /// </summary>
        public const string achievement_complete_tutorial = "<achievement_complete_tutorial_id>";
        public const string achievement_iguazu__1st = "<achievement_iguazu__1st_id>";
        public const string achievement_china__2nd = "<achievement_china__2nd_id>";
        public const string achievement_frontflip_2x = "<achievement_frontflip_2x_id>";
        public const string achievement_first_medal = "<achievement_first_medal_id>";
        public const string achievement_san_francisco__1st = "<achievement_san_francisco__1st_id>";
        public const string achievement_iguazu__3rd = "<achievement_iguazu__3rd_id>";
        public const string achievement_championship__3rd = "<achievement_championship__3rd_id>";
        public const string achievement_argentina__1st = "<achievement_argentina__1st_id>";
        public const string achievement_iguazu__2nd = "<achievement_iguazu__2nd_id>";
        public const string achievement_spain__perfect_round = "<achievement_spain__perfect_round_id>";
        public const string leaderboard_china_leaderboard = "<leaderboard_china_leaderboard_id>";
        /// <summary>
        /// Adding an entry means declaring another public const string. Since fields are used by
        /// name, its position in the list does not matter, but its name must differ from every
        /// existing field or compilation fails.
        /// </summary>
        public const string leaderboard_goldengate_leaderboard = "<leaderboard_goldengate_leaderboard_id>";
    }
}
