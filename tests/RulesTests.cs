/*
 * Checks, without loading any scene, the static rules the game code rests on: best times per
 * location, settings storage, race time text, ordinal suffixes, reading scene names, language
 * fallback, the bike and rider choice in player prefs, and polygon triangulation. Each fact calls
 * the game's static helpers directly and asserts on what they return. The language fact changes a
 * shared static table and the current language, so it puts both back in a finally block. Area is a
 * local helper that lets the triangulation fact check that the triangles fill the polygon.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The rules the jobs rest on that need no scene.</summary>
	public class RulesTests : GameTest
	{
		[Fact]
		public void BestTimePerLocationKeepsOnlyLowerTimes()
		{
			// A location with no saved time reads back as null rather than zero, so the first save
			// has nothing to beat.
			Assert.Null(UserProgress.GetBestScore(WorldMap.eLocation.Iguazu));
			// Only a strictly lower time is kept: 90 and then 80 each replace the time, while an
			// equal 80 and a slower 85 return false and leave 80 in place.
			Assert.True(UserProgress.SaveBestScore(WorldMap.eLocation.Iguazu, 90f));
			Assert.True(UserProgress.SaveBestScore(WorldMap.eLocation.Iguazu, 80f));
			Assert.False(UserProgress.SaveBestScore(WorldMap.eLocation.Iguazu, 80f));
			Assert.False(UserProgress.SaveBestScore(WorldMap.eLocation.Iguazu, 85f));
			Assert.Equal(80f, UserProgress.GetBestScore(WorldMap.eLocation.Iguazu));
			// Saving for Iguazu leaves China untouched, so best times are kept per location.
			Assert.Null(UserProgress.GetBestScore(WorldMap.eLocation.China));
		}

		[Fact]
		public void SettingsWriteThroughAndLoadBack()
		{
			// Nothing is saved explicitly before the reload below, so each setter must store its
			// value on its own.
			UserSettings.AutomaticThrottle = true;
			UserSettings.UseGyroscopeToControlBike = true;
			UserSettings.DifficultyEasy = false;
			UserSettings.UseTouchInput = false;
			UserSettings.GamePadMappings = GameInput.eGamePadMappings.PS4;
			// The private loaded flag is cleared by reflection so that the Load call below reads
			// the settings again, and the asserts then check the values read back.
			SetStatic(typeof(UserSettings), "mSettingsLoaded", false);

			UserSettings.Load();

			Assert.True(UserSettings.AutomaticThrottle);
			Assert.True(UserSettings.UseGyroscopeToControlBike);
			Assert.False(UserSettings.DifficultyEasy);
			Assert.False(UserSettings.UseTouchInput);
			Assert.Equal(GameInput.eGamePadMappings.PS4, UserSettings.GamePadMappings);
		}

		[Fact]
		public void RaceTimesFormatWithAndWithoutHours()
		{
			// 3725.5 s is 1 h, 2 min, 5 s and 50 hundredths, so the hours field appears; 125.5 s
			// is 2 min, 5 s and 50 hundredths, and the string starts at the minutes.
			Assert.Equal("01:02:05:50", TimingStage.GetTimeStr(3725.5f));
			Assert.Equal("02:05:50", TimingStage.GetTimeStr(125.5f));
			int lHours, lMinutes, lSeconds, lHundredths;
			// A negative total keeps its sign in each nonzero part: -1.25 s gives -1 second and
			// -25 hundredths, not -2 seconds and 75 hundredths.
			TimingStage.SplitTotalSeconds(-1.25f, out lHours, out lMinutes, out lSeconds, out lHundredths);
			Assert.Equal(new[] { 0, 0, -1, -25 }, new[] { lHours, lMinutes, lSeconds, lHundredths });
		}

		[Fact]
		public void OrdinalsTakeTheirSuffix()
		{
			// 11, 12 and 13 take th although they end in 1, 2 and 3, while 21 takes st and 112
			// takes th.
			Assert.Equal(new[] { "1st", "2nd", "3rd", "11th", "12th", "13th", "21st", "112th" },
				Array.ConvertAll(new[] { 1, 2, 3, 11, 12, 13, 21, 112 }, pNumber => pNumber.ToOrdinalString()));
		}

		[Fact]
		public void SceneNamesGiveLocationRoundAndKind()
		{
			GameManager lManager = GameManager.Instance;
			// 06_GoldenGate maps to SanFrancisco, so the location is not read as the enum name; a
			// full asset path ending in .unity works as well.
			Assert.Equal(WorldMap.eLocation.Yosemite, lManager.GetSceneLocation("07_Yosemite_2"));
			Assert.Equal(WorldMap.eLocation.SanFrancisco, lManager.GetSceneLocation("Assets/Scenes/06_GoldenGate_0.unity"));
			Assert.Equal(WorldMap.eLocation.None, lManager.GetSceneLocation("000_MainMenuFinal"));
			// The round index is the trailing number, and a menu scene without one gives -1.
			Assert.Equal(2, lManager.GetSceneRoundIdx("02_ChinaWall_2"));
			Assert.Equal(-1, lManager.GetSceneRoundIdx("000_MenuWorldMap"));
			// The player setup scene counts as a gameplay level and the options menu does not.
			Assert.False(GameManager.IsGamePlayLevel("000_OptionsMenu"));
			Assert.True(GameManager.IsGamePlayLevel("00_PlayerSetup_0"));
		}

		[Fact]
		public void StringsFallBackToEnglish()
		{
			// The current language is shared static state, so it is saved here and restored in the
			// finally block.
			LocalizedStringCollection.eLanguage lSaved = LocalizedString.CurLanguage;
			try
			{
				LocalizedString.CurLanguage = LocalizedStringCollection.eLanguage.Spanish;
				Assert.Equal("JUGAR", LocalizedStringCollection.GetString(LocalizedStringCollection.eStringID.ID_PLAY));
				// Removing the Spanish entry from the live table makes GetString fall back to the
				// English text for the same ID.
				LocalizedStringCollection.Translations[LocalizedStringCollection.eStringID.ID_PLAY].Remove(LocalizedStringCollection.eLanguage.Spanish);
				Assert.Equal("PLAY", LocalizedStringCollection.GetString(LocalizedStringCollection.eStringID.ID_PLAY));
			}
			finally
			{
				// Puts the removed entry back, because the table is static and other tests read
				// it.
				LocalizedStringCollection.Translations[LocalizedStringCollection.eStringID.ID_PLAY][LocalizedStringCollection.eLanguage.Spanish] = "JUGAR";
				LocalizedString.CurLanguage = lSaved;
			}
		}

		[Fact]
		public void BikeAndRiderChoiceIsSavedAndReadBack()
		{
			// With nothing saved, the reads give the defaults: the 250 bike and the blue rider.
			Assert.Equal(BikeScript.eBiketype._250, BikeScript.GetBikeTypeFromPlayerPrefs());
			Assert.Equal(Rider.eRiderType.Blue, Rider.GetRiderTypeFromPlayerPrefs());
			BikeScript.SaveBikeTypeToPlayerPrefs(BikeScript.eBiketype._450);
			Rider.SaveRiderTypeToPlayerPrefs(Rider.eRiderType.Orange);
			Assert.Equal(BikeScript.eBiketype._450, BikeScript.GetBikeTypeFromPlayerPrefs());
			Assert.Equal(Rider.eRiderType.Orange, Rider.GetRiderTypeFromPlayerPrefs());
		}

		[Fact]
		public void TriangulatorCoversPolygons()
		{
			// A square splits into two triangles, six indices.
			int[] lSquare = new Triangulator(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) }).Triangulate();
			Assert.Equal(6, lSquare.Length);
			// In this concave shape the point (2,1) cuts a notch into the top edge.
			Vector2[] lArrow = { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 4), new Vector2(2, 1), new Vector2(0, 4) };
			int[] lConcave = new Triangulator(lArrow).Triangulate();
			// Three triangles, nine indices, must add up to area 10, the shoelace area of the
			// polygon ((16 - 4 + 8) / 2), so together they cover the shape and nothing of the
			// notch.
			Assert.Equal(9, lConcave.Length);
			Assert.Equal(10f, Area(lArrow, lConcave), 3);
			// Two points make no polygon, so the result is an empty index array.
			Assert.Empty(new Triangulator(new[] { new Vector2(0, 0), new Vector2(1, 0) }).Triangulate());
		}

		/// <summary>
		/// Adds up the triangles given by each triple of indices; each term is half the absolute
		/// cross product of two edges, so the winding order does not change the sum.
		/// </summary>
		private static float Area(Vector2[] pPoints, int[] pIndices)
		{
			float lArea = 0f;
			for (int i = 0; i < pIndices.Length; i += 3)
			{
				Vector2 lA = pPoints[pIndices[i]], lB = pPoints[pIndices[i + 1]], lC = pPoints[pIndices[i + 2]];
				lArea += Mathf.Abs((lB.x - lA.x) * (lC.y - lA.y) - (lC.x - lA.x) * (lB.y - lA.y)) / 2f;
			}
			return lArea;
		}
	}
}
