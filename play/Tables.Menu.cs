/*
 * Builds the menu scene and the storyboard scenes as text lines handed to Scene and Prefab. Each
 * line names an object by its slash path, optionally followed by components and braced settings. A
 * root's references to its children sit on a later line with only the path and braces, as the
 * region screen's lists do after its five regions. MenuScenes builds every screen twice in one
 * loop. Names and Cars write the space-separated path lists those settings take. Storyboard builds
 * one scene per call, with camera paths for each page.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>The menu scene (build index 1) and the storyboards.</summary>
public static partial class Tables
{
	/// <summary>Medals that open each region (the region screen's thresholds, as its scene sets them).</summary>
	const string RegionMedals = "0 20 45 75 110";
	/// <summary>The level grid's Arabic names: each region's name and the level's number, as GameLevels names them in English.</summary>
	static readonly string ArabicLevelNames = string.Join("|", new[] { "الغابة", "الصحراء", "الجليد", "السماء", "الزعيم" }
		.Select(region => string.Join(";", Enumerable.Range(1, 16).Select(i => region + " " + i.ToString("00")))));

	static partial void MenuScenes()
	{
		var lines = new List<string> {
			"GUICamera #MainCamera: Camera {orthographic=true, position=0 0 -20}",
			"HUDCamera #HUDCamera: Camera {orthographic=true, position=0 0 -20}",
			"menuLoop: menuLoop",
			"black_img: MeshRenderer",
			"UnityLoading: unityLoadingLoop",
			"!mainMenuScreen: mainmenuLoop",
		};
		foreach (string n in new[] { "top_area_mainMenu", "bottom_area_mainMenu", "aptafunds_btn", "ranking_btn", "upgrades_btn", "aptaLogo_img", "left-meter", "footer_img_all" })
			lines.Add("mainMenuScreen/" + n);
		// Runs once with "" and once with "Ar", so each screen gets a twin such as settingsScreen
		// and settingsScreenAr.
		foreach (string ar in new[] { "", "Ar" })
		{
			// The sliders' tracks start at the screen's origin (x 0 to 4), where the knobs' local x is measured from.
			string s = "settingsScreen" + ar;
			// The knobs at z 9 sit in front of their tracks at z 10, seen from the cameras at z
			// -20.
			lines.AddRange(new[] {
				"!" + s + ": settingsLoop",
				s + "/musicTrack: MeshRenderer {position=0 -4.3 10, scale=4 0.1 1}",
				s + "/sfxTrack: MeshRenderer {position=0 -4.7 10, scale=4 0.1 1}",
				s + "/music: slider BoxCollider {track=" + s + "/musicTrack, position=0 -4.3 9, scale=0.3 0.3 0.3}",
				s + "/sfx: slider BoxCollider {track=" + s + "/sfxTrack, position=0 -4.7 9, scale=0.3 0.3 0.3}",
			});
			string r = "regionScreen" + ar;
			lines.Add("!" + r + ": regionsLoop");
			// Five regions, each with a button, a lock and two text pairs, matched by index to the
			// thresholds in RegionMedals.
			for (int i = 0; i < 5; i++)
				lines.AddRange(new[] {
					r + "/region" + i + ": MeshRenderer",
					r + "/region" + i + "/button: TouchButton BoxCollider",
					r + "/region" + i + "/lock: Animation",
					r + "/medalionText" + i, r + "/medalionText" + i + "/text: TextMesh SetArabic3dTextHindu",
					r + "/medalionRequired" + i, r + "/medalionRequired" + i + "/text: TextMesh SetArabic3dTextHindu",
				});
			// Names(r + "/region", 5) gives regionScreen/region0 up to regionScreen/region4, with
			// the Ar suffix on the second pass; thresholds pair with regions by position.
			lines.Add(r + " {regionsMedalions=" + RegionMedals + ", regions=" + Names(r + "/region", 5) + ", medalionTexts=" + Names(r + "/medalionText", 5) + ", medalionRequired=" + Names(r + "/medalionRequired", 5) + "}");
			string l = "levelScreen" + ar;
			// re carries the Arabic level names: five region groups split by "|", each holding
			// sixteen names split by ";". The button and page-icon prefabs it names are made at
			// the end of MenuScenes.
			lines.AddRange(new[] {
				"!" + l + ": levelsLoop {re=" + ArabicLevelNames + ", lvlbutton=Menu/lvlbutton, lvlbuttonAr=Menu/lvlbuttonAr, curPageIcon=Menu/curPageIcon, pageIcon=Menu/pageIcon}",
				l + "/levelContainer", l + "/pageIndicatorContainer",
			});
			string u = "upgradesScreen" + ar;
			lines.Add("!" + u + ": upgradeLoop");
			// Six upgrade slots; their levels are listed inline below because the paths end in
			// /bar/level, which Names cannot append.
			for (int i = 0; i < 6; i++)
				lines.AddRange(new[] {
					u + "/slot" + i + ": TouchButton BoxCollider",
					u + "/slot" + i + "/lockKey",
					u + "/slot" + i + "/bar",
					u + "/slot" + i + "/bar/level: upgradeLevel {bars[]=10}",
				});
			lines.AddRange(Cars(u));
			lines.Add(u + "/customize: TouchButton BoxCollider MeshRenderer");
			lines.Add(u + "/customize/icon: MeshRenderer");
			lines.Add(u + " {buttons=" + Names(u + "/slot", 6) + ", levels=" + string.Join(" ", Enumerable.Range(0, 6).Select(i => u + "/slot" + i + "/bar/level")) + ", Cars=" + Names(u + "/car", 4) + "}");
			string c = "customize" + ar;
			// The 8-entry arrays match the eight flags made below.
			lines.Add("!" + c + ": customizeLoop {Region[]=4, CarMaterials.CarMaterial[]=8, DefaultLabMaterial[]=4, defaultCarMaterial[]=4, LabMaterial[]=8, englishFlagName[]=8, arabicFlagName[]=8}");
			// ProductID counts from 1: flag0 has 1 and flag7 has 8.
			for (int i = 0; i < 8; i++)
				lines.AddRange(new[] { c + "/flag" + i + ": TouchButton BoxCollider flagProduct {ProductID=" + (i + 1) + "}", c + "/flag" + i + "/bought", c + "/flag" + i + "/selected" });
			lines.AddRange(Cars(c));
			lines.Add(c + "/noneButton: TouchButton BoxCollider");
			lines.Add(c + "/noneButton/selected");
			lines.Add(c + " {Flags=" + Names(c + "/flag", 8) + ", Cars=" + Names(c + "/car", 4) + "}");
			// The funds screen gets no children in this loop; only its Arabic twin gets the
			// counters below, and both get the badge.
			lines.Add("!aptaFundsScreen" + ar + ": aptaFundsLoop");
		}
		foreach (string ar in new[] { "", "Ar" })
			lines.Add("customize" + ar + "/flagNamesAr: TextMesh SetArabic3dText");
		// The English upgrades and customize screens get only the AptaFunds counter, in Hindu
		// digits like the Arabic screens.
		lines.Add("upgradesScreen/apta: TextMesh SetArabic3dTextHindu");
		lines.Add("customize/apta: TextMesh SetArabic3dTextHindu");
		// The Arabic screens' AptaFunds and medal counters, in Hindu digits.
		foreach (string screen in new[] { "regionScreenAr", "levelScreenAr", "settingsScreenAr", "upgradesScreenAr", "customizeAr", "aptaFundsScreenAr" })
			foreach (string counter in new[] { "apta", "medalions" }) lines.Add(screen + "/" + counter + ": TextMesh SetArabic3dTextHindu");
		lines.AddRange(new[] {
			"mainMenuScreen/aptaAr: TextMesh SetArabic3dTextHindu",
			"mainMenuScreen/medalAr: TextMesh SetArabic3dTextHindu",
			"!confirmationScreen: confirmationLoop",
			"confirmationScreen/upgradesTxtMeshAr: TextMesh SetArabic3dTextHindu",
			"!credits: creditsLoop {Texts[]=3}",
			"!introScreen: introLoop",
			"introScreen/text: textAnimation3D TextMesh",
			"introScreen/skip: TouchButton BoxCollider MeshRenderer",
			"introScreen/SkipAr: TouchButton BoxCollider MeshRenderer",
			"!loadingScreen",
		});
		// The badge of available upgrades that every screen carries.
		foreach (string screen in new[] { "mainMenuScreen", "settingsScreen", "settingsScreenAr", "upgradesScreen", "upgradesScreenAr", "credits", "customize", "customizeAr",
			"regionScreen", "regionScreenAr", "levelScreen", "levelScreenAr", "aptaFundsScreen", "aptaFundsScreenAr", "introScreen", "confirmationScreen" })
		{
			// Every listed screen carries both badges, English and Arabic.
			lines.Add(screen + "/upgradesNumber: TextMesh");
			lines.Add(screen + "/upgradesNumberAr: TextMesh SetArabic3dTextHindu");
		}
		// ToArray copies the list, so every line must be added before this call.
		Scene("menu", lines.ToArray());
		// Two button prefabs; the Arabic one also renders its label in Hindu digits.
		foreach (string ar in new[] { "", "Ar" })
			Prefab("Menu/lvlbutton" + ar, "lvlbutton: selectLevelTmp TouchButton BoxCollider {medals[]=3}", "lvlbutton/textName: TextMesh" + (ar == "" ? "" : " SetArabic3dTextHindu"));
		Prefab("Menu/curPageIcon", "curPageIcon: MeshRenderer");
		Prefab("Menu/pageIcon", "pageIcon: MeshRenderer");
	}

	/// <summary>A storyboard: the camera that pans over the pages, and the next, replay and skip buttons.</summary>
	static void Storyboard(string name, string region, int pages, string extra)
	{
		var lines = new List<string> {
			"GUICamera: Camera {orthographic=true}",
			"black_img: MeshRenderer",
			"imagePlane: MeshRenderer",
		};
		foreach (string b in new[] { "nextButton", "replayButton", "skipButton", "nextButtonAr", "replayButtonAr", "skipButtonAr" })
			lines.Add(b + ": TouchButton BoxCollider MeshRenderer");
		// Only a call whose extra text contains "finish" gets the button; among these calls, that
		// is SB_04.
		if (extra.Contains("finish")) lines.Add("!finish: TouchButton BoxCollider MeshRenderer");
		// Two camera paths per page, English and Arabic: three pages give path0 to path2 and
		// pathAr0 to pathAr2.
		for (int i = 0; i < pages; i++) { lines.Add("path" + i + ": CameraPath {CamPath[]=9}"); lines.Add("pathAr" + i + ": CameraPath {CamPath[]=9}"); }
		// extra is spliced inside the braces, so it must begin with ", ": SB_04's line ends
		// "slidesAr=pathAr0, isLastSlide=true, finish=finish}".
		lines.Add("StoryCamera #MainCamera: Camera StoryboardLoop {StoryBoardRegion=" + region + ", storyboards[]=" + pages + ", BubblesEnglish[]=" + pages + ", BubblesArabic[]=" + pages
			+ ", slides=" + Names("path", pages) + ", slidesAr=" + Names("pathAr", pages) + extra + "}");
		Scene(name, lines.ToArray());
	}

	static partial void StoryboardScenes()
	{
		Storyboard("SB_00", "intro", 3, "");
		Storyboard("SB_01", "region2", 1, "");
		Storyboard("SB_02", "region3", 1, "");
		Storyboard("SB_03", "region4", 1, "");
		Storyboard("SB_04", "region5", 1, ", isLastSlide=true, finish=finish");
		Storyboard("Storyboard01", "level6Tutorial", 1, "");
		Empty("StoryboardLoop.finish");
		// The level list's writer; data/assets/GameLevels.wix is the file it writes (see README).
		Scene("GameLevels", "GameLevels: GameLevels");
	}

	/// <summary>The four preview cars of a screen, with the chassis and lab that take the flag's materials.</summary>
	static IEnumerable<string> Cars(string screen)
	{
		for (int i = 0; i < 4; i++)
		{
			string car = screen + "/car" + i;
			yield return car + ": previewCar";
			yield return car + "/chassis: MeshRenderer";
			yield return car + "/Lab: MeshRenderer";
			// The Chassis reference comes after the chassis line it names.
			yield return car + " {Chassis=" + car + "/chassis}";
		}
	}

	/// <summary>
	/// Names("path", 3) gives "path0 path1 path2"; an n of 0 gives an empty string.
	/// </summary>
	static string Names(string prefix, int n) { return string.Join(" ", Enumerable.Range(0, n).Select(i => prefix + i)); }
}
