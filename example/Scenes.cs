// The two scenes, built in code as the Unity editor would have saved them: the objects and components the scripts
// read, wired as the scene wires them. Unity scenes are not part of the project, so they live here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Registers two scene builders with Engine by name. BuildGame keeps its working state in made,
	/// Buttons and UIRoot and resets that state at its start, so these fields describe only the
	/// most recently built game scene. BuildIntro touches none of them.
	/// </summary>
	public static class Scenes
	{
		/// <summary>The tap targets that the scene wires to a handler by name, as NGUI's button message does.</summary>
		public static readonly Dictionary<string, KeyValuePair<Component, string>> Buttons = new Dictionary<string, KeyValuePair<Component, string>>();
		/// <summary>
		/// Set by BuildGame before any Fill call. PlaceOf uses it to create missing panels, so
		/// PlaceOf is only usable after BuildGame has assigned it.
		/// </summary>
		public static GameObject UIRoot;
		/// <summary>
		/// Cached on the first Clips call and never cleared, so every Kit in every scene build
		/// shares one library and the JSON file is read once per process.
		/// </summary>
		static tk2dSpriteAnimation clips;
		/// <summary>
		/// Maps names to objects for BuildGame. Keys are field names or panel names, and later
		/// assignments under the same name replace earlier ones. Fill, Under and PlaceOf all read
		/// it, and Fill and PlaceOf also write to it.
		/// </summary>
		static Dictionary<string, GameObject> made;

		public static void Register()
		{
			// Only maps each name to its builder. Player.Boot calls this before it loads
			// Scene_Intro, so both builders are known before the first load.
			Engine.RegisterScene("Scene_Intro", BuildIntro);
			Engine.RegisterScene("Scene_Game", BuildGame);
		}

		/// <summary>
		/// With no parent, the object stays at the scene root. SetActive always runs, so an object
		/// is active unless the caller passes false.
		/// </summary>
		static GameObject Make(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.SetActive(active);
			return go;
		}

		/// <summary>
		/// Returns the component the object already has, or adds one. Calling it twice for the same
		/// type on one object therefore never doubles a component; for example, Fill's
		/// With&lt;TweenColor&gt; on a widget reuses any TweenColor already there.
		/// </summary>
		static T With<T>(GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }

		/// <summary>
		/// Builds the intro scene: a camera, a UI Root with three sprites under it, the object that
		/// runs IntroScene, and one GPGS object carrying the three service managers.
		/// </summary>
		static void BuildIntro()
		{
			Camera cam = With<Camera>(Make("Main Camera"));
			cam.orthographicSize = 5f;
			GameObject ui = Make("UI Root");
			IntroScene intro = With<IntroScene>(Make("Intro"));
			// The three sprites are siblings under UI Root, created in this order. Each one is a
			// panel to Player.Show.
			intro.sprSplash = Sprite("sprSplash", ui.transform);
			intro.sprDumy = Sprite("sprDumy", ui.transform);
			intro.sprBG = Sprite("sprBG", ui.transform);
			// BuildGame finds this object by name later to wire the reward-video buttons, so the
			// game scene depends on it still existing.
			GameObject gpgs = Make("GPGS");
			With<GPGSMgr>(gpgs);
			With<AdmobManager>(gpgs);
			With<InAppManager>(gpgs);
		}

		/// <summary>
		/// Each sprite starts disabled. Player.Describe skips disabled sprites, but Player.Show
		/// still prints the panel's name because the object carries a UISprite.
		/// </summary>
		static UISprite Sprite(string name, Transform parent)
		{
			UISprite s = With<UISprite>(Make(name, parent));
			s.enabled = false;
			return s;
		}

		/// <summary>The clip data that ships with the game (Animations.json), as the scene's tk2dSpriteAnimation asset.</summary>
		static tk2dSpriteAnimation Clips()
		{
			// The file is looked up next to the executable. If it is missing, File.ReadAllText
			// throws at the first Kit call rather than at startup.
			if (clips == null)
			{
				string path = Path.Combine(AppContext.BaseDirectory, "Animations.json");
				// The JSON must be an array of clip objects. It becomes the clips list of a single
				// shared library.
				clips = new tk2dSpriteAnimation { clips = JsonConvert.DeserializeObject<List<tk2dSpriteAnimationClip>>(File.ReadAllText(path)) };
			}
			return clips;
		}

		/// <summary>What a plain scene object carries for the scripts: sprite, tweens (off until played), collider, animator.</summary>
		static GameObject Kit(string name, Transform parent)
		{
			// Every Kit object gets the same set of components, so any script can read a sprite,
			// tweens, a collider or an animator from it. The tweens are off, so nothing moves
			// until a script plays them.
			GameObject go = Make(name, parent);
			With<UISprite>(go);
			With<TweenPosition>(go).enabled = false;
			With<TweenColor>(go).enabled = false;
			With<BoxCollider>(go);
			With<tk2dSprite>(go);
			// The animator's Library is the shared cached one. Clips set on one object's animator
			// come from the same clip list as every other's.
			With<tk2dSpriteAnimator>(go).Library = Clips();
			return go;
		}

		/// <summary>
		/// Gives every empty reference field of target (and of its nested serializable structs) a fresh object named after
		/// the field. A field whose type is one of the game's scene components gets the scene's one. parentOf places
		/// objects under the panel that holds them.
		/// </summary>
		static object Fill(object target, Transform parent, Func<string, Transform> parentOf, string scope = "")
		{
			// Only public instance fields are visited; private fields keep whatever the component
			// set itself. Nested types from the game's assembly are filled recursively, with their
			// own field names as the scope.
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				// Fields already holding a live Unity object are skipped, so anything BuildGame
				// assigns before calling Fill survives. The check uses UnityEngine.Object's
				// equality, and non-Unity values such as structs are never skipped here.
				if (f.GetValue(target) is UnityEngine.Object o && o != null) continue;
				Type t = f.FieldType;
				// The parent is chosen in order: first the scoped name, then the bare field name,
				// then the caller's parent. Example: inside MainMenuInfo the field LvNumber is
				// looked up as "MainMenuInfo.LvNumber", which placeUnder sends to CharValue. At
				// top level the scope is empty, so the first lookup is ".LvNumber".
				Transform under = parentOf(scope + "." + f.Name) ?? parentOf(f.Name) ?? parent;
				object value = null;
				// Registering the new object under the field name lets fields filled later be
				// placed beneath it. Field order matters: a placeUnder target not yet in made is
				// created bare under UI Root by PlaceOf.
				if (t == typeof(GameObject)) value = made[f.Name] = Kit(f.Name, under);
				else if (t == typeof(Transform)) value = Make(f.Name, under).transform;
				else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
				{
					// For the game's own component types, the scene's existing instance is reused.
					// For example, a field of type SkillManager receives the one BuildGame put on
					// its own object, rather than a new copy.
					if (t.Assembly == typeof(GameManager).Assembly) value = UnityEngine.Object.FindObjectOfType(t);
					if (value == null)
					{
						GameObject go = Make(f.Name, under);
						value = go.AddComponent(t);
						// Gives new widgets the same disabled color tween that Kit adds, so tween
						// lookups on them find one.
						if (value is UIWidget) With<TweenColor>(go).enabled = false;
						// An animator needs a tk2dSprite beside it and the shared clip library,
						// matching what Kit sets up.
						if (value is tk2dSpriteAnimator animator) { With<tk2dSprite>(go); animator.Library = Clips(); }
						made[f.Name] = go;
					}
				}
				else if (t.Assembly == typeof(GameManager).Assembly && !t.IsEnum && !t.IsArray && (t.IsValueType || t.IsClass))
				{
					GameObject box = Make(f.Name, under);
					made[f.Name] = box;
					// The existing value is reused when present, and a new instance is created
					// only for a null class reference. For a struct, GetValue returns a boxed
					// copy, so the filled copy takes effect only through the SetValue below.
					value = Fill(f.GetValue(target) ?? Activator.CreateInstance(t), box.transform, parentOf, f.Name);
				}
				// Fields whose type matched no branch, for example int or arrays, keep their
				// value.
				if (value != null) f.SetValue(target, value);
			}
			return target;
		}

		/// <summary>
		/// Returns null for an unknown name, so a caller's ?? chain falls through to its next
		/// choice. Unlike PlaceOf, it never creates anything.
		/// </summary>
		static Transform Under(string name)
		{
			if (made.TryGetValue(name, out GameObject go)) return go.transform;
			return null;
		}

		/// <summary>
		/// Maps a field name, or a "scope.field" name, to the name of the object that should hold
		/// it. A target that is not yet in made is created by PlaceOf under UI Root.
		/// </summary>
		static readonly Dictionary<string, string> placeUnder = new Dictionary<string, string>
		{
			{ "MainMenuInfo", "CharacterMenuPanel" }, { "InGameUI", "GameUIPanel" }, { "GameOverScoreBoards", "GameOverPanel" },
			{ "GameOverButtons", "GameOverPanel" }, { "SettingButtons", "UI Root" }, { "PopupUI", "UI Root" }, { "AdsMovieUI", "UI Root" },
			{ "HomeBtn", "SettingPanel" }, { "RePlayBtn", "SettingPanel" }, { "SoundBtn", "SettingPanel" }, { "MusicBtn", "SettingPanel" },
			{ "SwitchBtn", "SettingPanel" }, { "SaveBtn", "SettingPanel" }, { "LoadBtn", "SettingPanel" },
			{ "DataYesBtn", "DataPanel" }, { "DataNoBtn", "DataPanel" }, { "DataOKBtn", "DataPanel" }, { "DatatextInfo", "DataPanel" }, { "DatatextProgress", "DataPanel" },
			{ "ExitYesBtn", "ExitPanle" }, { "ExitNoBtn", "ExitPanle" }, { "ExitCrossYesBtn", "CrossExit" }, { "ExitCrossNoBtn", "CrossExit" }, { "ExitCrossBG", "CrossExit" },
			{ "BuyExpBtn", "BuyExpPanel" }, { "BuyExpExitBtn", "BuyExpPanel" }, { "BuyExpBgBtn", "BuyExpPanel" }, { "BuyExpAddCount", "BuyExpPanel" },
			{ "BuyExpPrice", "BuyExpPanel" }, { "CenBuyExpBtn", "BuyExpPanel" }, { "CenNotBuyExpBtn", "BuyExpPanel" },
			{ "AttackBtn", "AttackParent" }, { "MoveBtn", "MoveParent" }, { "RevivalTimeGuageBar", "RevivalObject" },
			{ "LockButtonExit", "LockPopupPanel" }, { "LockShareBtn", "LockPopupPanel" }, { "LockTitleText", "LockPopupPanel" }, { "LockBackground", "LockPopupPanel" },
			{ "LockCharacter", "LockPopupPanel" }, { "LockName", "LockPopupPanel" }, { "LockFeedText", "LockPopupPanel" }, { "LockFeedNumber", "LockPopupPanel" },
			{ "LvButtonExit", "LvPopupPanel" }, { "LvShareBtn", "LvPopupPanel" }, { "LvTitleText", "LvPopupPanel" }, { "LvBackground", "LvPopupPanel" },
			{ "LvCharacter", "LvPopupPanel" }, { "LvName", "LvPopupPanel" }, { "LvFeedText", "LvPopupPanel" }, { "LvFeedNumber", "LvPopupPanel" }, { "LvCoinSpr", "LvPopupPanel" },
			{ "WatchingButton", "AdsMoviePanle" }, { "ParentAnispr", "AdsMoviePanle" }, { "RevivalSpr", "AdsMoviePanle" }, { "RelaySpr", "AdsMoviePanle" },
			{ "SpeechBubbleSpr", "AdsMoviePanle" }, { "BounsCoinSpr", "AdsMoviePanle" }, { "QuestionLabel", "AdsMoviePanle" }, { "MovieCoinNumber", "AdsMoviePanle" },
			{ "BonusNumber", "SpeechBubbleSpr" }, { "BonusCoinNumber", "RewardPanel" }, { "BonusExpNumber", "RewardPanel" }, { "BounusExpObj", "RewardPanel" },
			{ "BonusRevivalSpr", "RewardPanel" }, { "VideBouns", "AdsMoviePanle" }, { "FreeBouns", "AdsMoviePanle" },
			{ "RemoveAdsLowPanel", "RemoveAdsPanel" }, { "RemoveAdsHighPanel", "RemoveAdsPanel" }, { "YesNoButton", "ReviewPopup" }, { "ExitOK", "ReviewPopup" }, { "ReviewInfo", "ReviewPopup" },
			{ "CharacterBuyBtn", "uiLock" }, { "CharacterLockBuyBtn", "uiLock" }, { "MovieAds", "uiLock" }, { "CharacterBuyMoney", "CharacterBuyBtn" }, { "CharacterLockBuyMoney", "CharacterLockBuyBtn" }, { "LockedInfo", "uiLock" }, { "MainMenuInfo.LvNumber", "CharValue" }, { "MainMenuInfo.ExpNumber", "CharValue" },
			{ "sprPopupIcon", "objPopup" }, { "txtPopupInfo", "objPopup" },
		};

		/// <summary>
		/// Checks the explicit table first, then the prefix rules, and otherwise returns null so
		/// the caller's default parent applies. Only the table branch can create an object.
		/// </summary>
		static Transform PlaceOf(string field)
		{
			if (placeUnder.TryGetValue(field, out string p))
			{
				// Example: "sprPopupIcon" maps to "objPopup", which BuildGame registers before
				// filling SkillIcon, so the existing popup is returned and nothing new is created.
				if (!made.ContainsKey(p)) made[p] = Make(p, UIRoot.transform);
				return made[p].transform;
			}
			// The prefix rules go through Under, so they return null until the named panel has
			// been built.
			if (field.StartsWith("MainMenu_") || field.StartsWith("CharMenu_")) return Under("CharacterMenuPanel");
			if (field.StartsWith("InGame_")) return Under("GameUIPanel");
			if (field.StartsWith("GameOver_")) return Under("GameOverPanel");
			if (field.StartsWith("RemoveAds_")) return Under("RemoveAdsPanel");
			return null;
		}

		static void BuildGame()
		{
			// Starting a new map and clearing Buttons on every build keeps a reload from reaching
			// objects or handlers left over from the previous build.
			made = new Dictionary<string, GameObject>();
			Buttons.Clear();
			UIRoot = Make("UI Root");
			// Registering UI Root lets placeUnder entries that name "UI Root" resolve to this
			// object instead of creating a second one.
			made["UI Root"] = UIRoot;
			// NGUI's UI camera, which draws the UI Root in pixels.
			Camera uiCam = With<Camera>(Make("Camera", UIRoot.transform));
			// Half the screen height makes the camera's vertical extent exactly the screen height.
			// For example, a 1080-pixel screen gives a size of 540, so one unit is one pixel for
			// the UI.
			uiCam.orthographicSize = Screen.height / 2f;

			// The world: camera, player, shark, bridges, backgrounds, moving objects.
			GameObject camObj = Make("Main Camera");
			With<Camera>(camObj).orthographicSize = 5f;
			CameraMove camMove = With<CameraMove>(camObj);

			GameObject player = Kit("Player", null);
			MyCharacterController pc = With<MyCharacterController>(player);
			GameObject lvPrefab = Kit("LvEffectPrefab", null);
			With<LvEffect>(lvPrefab).fDestroyTime = 0.5f;
			pc.LvEffectPrefab = lvPrefab;
			// The camera mover follows the player object built just above.
			camMove.TargetPlayer = player;

			GameObject shark = Kit("Shark", null);
			// The shark starts hidden. The controller and GameManager both receive this same
			// object.
			shark.SetActive(false);
			pc.SharkObject = shark;

			GameObject bridges = Make("BridgeSystem");
			BridgePlacementSystem bps = With<BridgePlacementSystem>(bridges);
			// Player.Ahead reads tile i, from 0 to 89, as BunchObjects[i / 30].Bridge[i % 30] and
			// takes that tile's child 0 as its wall. The 3 × 30 layout and Wall being the first
			// child made below must therefore stay as they are. Example: with pos 88 and k 3, i is
			// 91 % 90 = 1, which is bunch 0, tile 1.
			bps.BunchObjects = new BridgePlacementSystem.BunchBridgesObject[3];
			for (int i = 0; i < 3; i++)
			{
				// The tile is inactive, so it is present only as a template here.
				GameObject tile = Make("Bridge" + i, null, false);
				GameObject wall = Kit("Wall", tile.transform);
				With<Rigidbody>(wall);
				Kit("Target", tile.transform);
				GameObject effect = Make("Effect", tile.transform);
				EffectCtr ctr = With<EffectCtr>(effect);
				ctr.pr = With<ParticleRenderer>(effect);
				ctr.pe = With<ParticleEmitter>(effect);
				bps.BunchObjects[i] = new BridgePlacementSystem.BunchBridgesObject { Prefab = tile, Count = 30 };
			}
			GameObject floor = Kit("TargetFloor", null);
			// The floor's color tween drives the tk2dSprite that Kit already put on the floor.
			With<TargetFloorTweenColor>(floor).targetSpriteRenderer = floor.GetComponent<tk2dSprite>();

			GameObject background = Make("Background");
			BackgroundScroll bg = With<BackgroundScroll>(background);
			StaticGameObjectManager statics = With<StaticGameObjectManager>(background);
			CloudMove clouds = With<CloudMove>(background);
			// Registered so the assignments to BackgroundScroll below can take them from made.
			foreach (string n in new[] { "UpperParent", "MiddleParent", "LowerParent" }) made[n] = Make(n, background.transform);
			// The layout that BackgroundScroll.Reset restores.
			made["UpperParent"].transform.localPosition = new Vector3(0f, 3.76f, 0f);
			made["MiddleParent"].transform.localPosition = new Vector3(0f, 1.8f, 0f);
			made["LowerParent"].transform.localPosition = new Vector3(-4f, 0f, 0f);
			made["UpperBG"] = Kit("UpperBG", made["UpperParent"].transform);
			made["MiddleBG"] = Kit("MiddleBG", made["MiddleParent"].transform);
			made["LowerBG"] = Kit("LowerBG", made["LowerParent"].transform);
			made["UpperBG"].GetComponent<tk2dSprite>().SetSprite("bg_upper_1");
			made["MiddleBG"].GetComponent<tk2dSprite>().SetSprite("bg_middle_1");
			made["LowerBG"].GetComponent<tk2dSprite>().SetSprite("bg_lower_1");
			// Four objects per layer. The first upper one is hidden, and the first middle one is
			// raised and given the start sprite.
			statics.arrayStatocUpperObject = new GameObject[4];
			statics.arrayStatocMiddleObject = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				statics.arrayStatocUpperObject[i] = Kit("StaticUpper" + i, made["UpperParent"].transform);
				statics.arrayStatocMiddleObject[i] = Kit("StaticMiddle" + i, made["MiddleParent"].transform);
			}
			statics.arrayStatocUpperObject[0].SetActive(false);
			statics.arrayStatocMiddleObject[0].transform.localPosition = new Vector3(0f, 1.04f, 0f);
			statics.arrayStatocMiddleObject[0].GetComponent<tk2dSprite>().SetSprite("Obj_Middle_startbg_1");
			clouds.CloudBGArray = new[] { Kit("Cloud0", background.transform), Kit("Cloud1", background.transform) };
			// The second cloud starts 12.8 units to the right of the first.
			clouds.CloudBGArray[1].transform.localPosition = new Vector3(12.8f, 0f, 0f);
			bg.UpperParent = made["UpperParent"]; bg.MiddleParent = made["MiddleParent"]; bg.LowerParent = made["LowerParent"];
			bg.UpperBG = made["UpperBG"]; bg.MiddleBG = made["MiddleBG"]; bg.LowerBG = made["LowerBG"];
			// Runs after the explicit assignments so Fill leaves them in place. The null lambda
			// puts every remaining object under Background.
			Fill(bg, background.transform, f => null);
			// UpperTemp and MiddleTemp are created by the Fill above, then set to the same heights
			// as their layer parents.
			bg.UpperTemp.transform.localPosition = new Vector3(0f, 3.76f, 0f);
			bg.MiddleTemp.transform.localPosition = new Vector3(0f, 1.8f, 0f);
			Fill(statics, background.transform, f => null);

			GameObject ani = Make("AniObject");
			Fill(With<MoveGameObjectManager>(ani), ani.transform, f => null);

			// The managers.
			GameObject gameMgr = Make("GameMgr");
			GameManager gm = With<GameManager>(gameMgr);
			With<AudioSource>(gameMgr);
			RelaySystem relay = With<RelaySystem>(gameMgr);
			GameObject relayPrefab = Kit("RelayCharacter", null);
			With<CharacterAcquirement>(relayPrefab);
			relayPrefab.SetActive(false);
			relay.RelayCharacterPrefab = relayPrefab;
			BoosterManager booster = With<BoosterManager>(Make("Booster"));
			With<GameData>(Make("GameData"));
			With<SkillManager>(Make("SkillManager"));
			With<RewardManager>(Make("RewardManager"));
			With<UnityAdsManaager>(Make("UnityAds"));
			With<BalanceData>(Make("BalanceData"));
			With<ScreenShot>(Make("ScreenShot"));
			With<IGAWorksAdbirxManager>(Make("IGAWorks"));
			SoundData sounds = With<SoundData>(Make("SoundData"));
			// Each AudioClip field of SoundData gets a clip named after the field, so a played
			// sound can be identified by its name.
			foreach (FieldInfo f in typeof(SoundData).GetFields()) if (f.FieldType == typeof(AudioClip)) f.SetValue(sounds, new AudioClip { name = f.Name });
			GameObject shadow = Kit("Shadow", null);
			ShadowManager ghost = With<ShadowManager>(shadow);
			ghost.BridgeSystemScript = bps;

			gm.PlayerObject = player;
			gm.BridgeSystem = bridges;
			gm.Background = background;
			gm.AniObject = ani;
			gm.objShark = shark;
			gm.CamMove = camMove;
			gm.WallHitSound = new[] { new AudioClip { name = "WallHit0" }, new AudioClip { name = "WallHit1" } };
			gm.FootSound = new AudioClip { name = "Foot" };
			gm.CoinSound = new AudioClip { name = "Coin" };
			pc.GameMangerScript = gm;

			// The UI.
			foreach (string n in new[] { "CharacterMenuPanel", "GameUIPanel", "GameOverPanel", "SettingPanel", "PausePanel", "ExitPanle", "CrossExit", "OpeningPanel", "uiLock", "uiTutorialBG", "RemoveAdsPanel", "RewardPanel", "DataPanel", "BuyExpPanel", "LockPopupPanel", "LvPopupPanel", "ReviewPopup", "RevivalObject", "AdsMoviePanle" })
				made[n] = Kit(n, UIRoot.transform);
			made["uiTutorialBG"].transform.parent = made["GameUIPanel"].transform;
			made["uiLock"].transform.parent = made["CharacterMenuPanel"].transform;
			made["AdsMoviePanle"].transform.parent = made["GameOverPanel"].transform;
			made["AttackParent"] = Make("AttackParent", made["GameUIPanel"].transform);
			made["MoveParent"] = Make("MoveParent", made["GameUIPanel"].transform);
			GameObject ui = Make("MyUIManager", UIRoot.transform);
			MyUIManager uim = With<MyUIManager>(ui);
			uim.GameMgr = gameMgr;
			uim.AudioBGM = With<AudioSource>(Make("BGM", ui.transform));
			GameObject opening = Make("Opening", made["OpeningPanel"].transform);
			OpeningMgr om = With<OpeningMgr>(opening);
			// One opening object per character id below END, named after the id.
			om.OpeningObjects = new GameObject[(int)GameData.CHAR_ID.END];
			for (int i = 0; i < om.OpeningObjects.Length; i++) om.OpeningObjects[i] = Kit("Opening_" + (GameData.CHAR_ID)i, opening.transform);
			GameObject skillIconObj = Make("SkillIcon", made["CharacterMenuPanel"].transform);
			SkillIcon skillIcon = With<SkillIcon>(skillIconObj);
			// Registered before the SkillIcon Fill so that placeUnder can put sprPopupIcon and
			// txtPopupInfo inside it.
			made["objPopup"] = Kit("objPopup", skillIconObj.transform);
			skillIcon.objPopup = made["objPopup"];
			Fill(skillIcon, skillIconObj.transform, PlaceOf);
			UISlider fever = With<UISlider>(Make("FeverGuage", made["GameUIPanel"].transform));
			for (int i = 0; i < 3; i++) With<UILabel>(Make("FeverGuage" + i, fever.transform));
			uim.FeverGuage = fever;
			// A public GameObject field of MyUIManager whose name matches a made key, such as a
			// panel name, gets that object. This must run before the Fill below, or Fill would
			// create a second, unrelated object for the field.
			foreach (FieldInfo f in typeof(MyUIManager).GetFields())
				if (f.FieldType == typeof(GameObject) && made.ContainsKey(f.Name)) f.SetValue(uim, made[f.Name]);
			// These nested fields are assigned before Fill so that Fill keeps them.
			uim.SettingButtons.SettingPanel = made["SettingPanel"];
			uim.SettingButtons.DataPanel = made["DataPanel"];
			uim.AdsMovieUI.RemoveAdsPanel = made["RemoveAdsPanel"];
			uim.AdsMovieUI.RewardPanel = made["RewardPanel"];
			uim.AdsMovieUI.AdsMoviePanle = made["AdsMoviePanle"];
			uim.MainMenuInfo.BuyExpPanel = made["BuyExpPanel"];
			// CharValue is registered here because placeUnder sends MainMenuInfo.LvNumber and
			// ExpNumber to it.
			uim.MainMenuInfo.CharValue = made["CharValue"] = Kit("CharValue", made["CharacterMenuPanel"].transform);
			uim.PopupUI.LockPopupPanel = made["LockPopupPanel"];
			uim.PopupUI.LvPopupPanel = made["LvPopupPanel"];
			uim.GameOverButtons.ReviewPopup = made["ReviewPopup"];
			uim.InGameUI.RevivalObject = made["RevivalObject"];
			uim.InGameUI.LvAddGuage = new GameObject[6];
			for (int i = 0; i < 6; i++) uim.InGameUI.LvAddGuage[i] = Kit("LvAddGuage" + i, made["GameUIPanel"].transform);
			Fill(uim, ui.transform, PlaceOf);
			// The label exists only after the Fill above. It gets its text and is then hidden.
			uim.MainMenuInfo.ComingSoon.text = "Coming soon";
			uim.MainMenuInfo.ComingSoon.gameObject.SetActive(false);

			GameObject skills = GameObject.Find("SkillManager");
			SkillManager sm = skills.GetComponent<SkillManager>();
			// The lambda reads made["uiSkillItem"] directly, so that name must already be in made
			// when the uiSkillText field is reached.
			Fill(sm, made["GameUIPanel"].transform, f => f == "uiSkillText" ? made["uiSkillItem"].transform : null);

			GameObject tutorial = Kit("StartTutorial", UIRoot.transform);
			StartTutorial st = With<StartTutorial>(tutorial);
			st.listTutorial = new GameObject[6];
			for (int i = 0; i < st.listTutorial.Length; i++) st.listTutorial[i] = Kit("TutorialPage" + i, tutorial.transform);
			st.SkipBtn = Kit("TutorialSkipBtn", tutorial.transform);
			// BackKeyMgr receives the same tutorial root whose six pages and skip button are built
			// above.
			With<BackKeyMgr>(Make("BackKeyMgr")).TutorialObj = tutorial;

			// The event banners, whose tweens hand on to GameManager when they finish.
			gm.BoosterCharacter = Kit("BoosterCharacter", null);
			// BoosterCharacter is set first so Fill keeps it. The minimap mask goes under
			// GameUIPanel, and everything else left empty goes under UI Root.
			Fill(gm, UIRoot.transform, f => f == "MiniMapMaskTrs" ? made["GameUIPanel"].transform : null);
			Camera mini = With<Camera>(gm.mEventModeObj.MiniMapCam);
			UIViewport vp = With<UIViewport>(gm.mEventModeObj.MiniMapCam);
			vp.sourceCamera = uiCam;
			vp.topLeft = Make("MiniMapTopLeft", gm.mEventModeObj.MiniMapMaskTrs).transform;
			vp.bottomRight = Make("MiniMapBottomRight", gm.mEventModeObj.MiniMapMaskTrs).transform;
			// The corners are UI pixels relative to the mask, so the viewport is 300 − 40 = 260
			// wide and 80 − (−80) = 160 tall.
			vp.topLeft.localPosition = new Vector3(40f, 80f, 0f);
			vp.bottomRight.localPosition = new Vector3(300f, -80f, 0f);
			// Each banner's position tween calls a GameManager method by name when it finishes.
			// The banner objects themselves were created by the Fill above.
			gm.FeverStartObj.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(gm, "FinishedFeverPosAni_1"));
			gm.mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(gm, "FinishedRevivalPosAni_1"));
			gm.mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(gm, "FinishedRelayPosAni_1"));
			Fill(booster, booster.transform, f => null);
			gm.BoosterScript = booster;
			pc.FeverText = gm.FeverStartObj;
			gm.RelaySystemScript = relay;

			// Each X_Obj is the English caption that X_Text replaces; X_Text sits beside it.
			GameObject lang = Make("LanguageManager", UIRoot.transform);
			LanguageManager lm = With<LanguageManager>(lang);
			// Each Obj field points at an object that already exists, so the Fill below keeps it
			// and uses it to place the matching Text field.
			lm.MainMenu_CharNameObj = uim.MainMenuInfo.Name.gameObject;
			lm.InGame_AttackBtnObj = uim.InGameUI.AttackBtn;
			lm.InGame_MoveBtnObj = uim.InGameUI.MoveBtn;
			lm.InGame_AttackTutoObj = Make("InGame_AttackTutoObj", uim.InGameUI.TutorialDash.transform);
			lm.InGame_MoveTutoObj = Make("InGame_MoveTutoObj", uim.InGameUI.TutorialMove.transform);
			lm.InGame_RevivelItemObj = Make("InGame_RevivelItemObj", uim.InGameUI.RevivalItem.transform);
			lm.InGame_UnLockedPoupObj = uim.PopupUI.LockTitleText.gameObject;
			lm.InGame_CharNameUnlockPoupObj = uim.PopupUI.LockName.gameObject;
			lm.InGame_LvUpPoupObj = uim.PopupUI.LvTitleText.gameObject;
			lm.InGame_CharNameLvUpPoupObj = uim.PopupUI.LvName.gameObject;
			lm.GameOver_TitleObj = uim.GameOverButtons.TitleSprtie.gameObject;
			lm.GameOver_BounusExpObj = uim.AdsMovieUI.BounusExpObj;
			// A caption name that starts with one of these keys is placed inside the paired
			// object.
			var captionIn = new Dictionary<string, GameObject> {
				{ "CharMenu_Locked", made["uiLock"] }, { "CharMenu_Watching", made["uiLock"] }, { "CharMenu_Exit", made["ExitPanle"] },
				{ "InGame_RevivelPoup", made["RevivalObject"] }, { "InGame_RevivalEventTitle", gm.mEventModeObj.RevivalStartObj },
				{ "RemoveAds_Low", uim.AdsMovieUI.RemoveAdsLowPanel }, { "RemoveAds_High", uim.AdsMovieUI.RemoveAdsHighPanel } };
			Fill(lm, lang.transform, f =>
			{
				f = f.TrimStart('.');
				// Example: InGame_AttackBtnText goes beside the object in InGame_AttackBtnObj,
				// that is, under the attack button's parent. The matching Obj field must exist and
				// hold an object, or this line throws.
				if (f.EndsWith("Text")) return ((GameObject)typeof(LanguageManager).GetField(f.Substring(0, f.Length - 4) + "Obj").GetValue(lm)).transform.parent;
				// The first prefix that matches in dictionary order wins.
				foreach (var c in captionIn) if (f.StartsWith(c.Key)) return c.Value.transform;
				return PlaceOf(f);
			});
			// The captions made here are labels (the remove-ads ones get their text from LanguageManager).
			foreach (FieldInfo f in typeof(LanguageManager).GetFields())
				if (f.GetValue(lm) is GameObject caption && caption.name == f.Name) With<UILabel>(caption);

			// Buttons wired by name to their handlers.
			Button(uim.MainMenuInfo.CharArrowUpButton, uim, "onCharMenuLeftButton");
			// Each button is recorded by its object's name. Both buy buttons lead to the same
			// handler, and the Kit calls create new buttons inside their panels.
			Button(uim.MainMenuInfo.CharArrowDownButton, uim, "onCharMenuRightButton");
			Button(uim.MainMenuInfo.CharacterBuyBtn, uim, "onBuyCharacter");
			Button(uim.MainMenuInfo.CharacterLockBuyBtn, uim, "onBuyCharacter");
			Button(Kit("RevivalYesBtn", made["RevivalObject"].transform), uim, "onRevivalYesClick");
			Button(Kit("RevivalNoBtn", made["RevivalObject"].transform), uim, "onRevivalNoClick");
			Button(uim.AdsMovieUI.VideBouns, uim, "onVideoItemClick");
			Button(uim.AdsMovieUI.FreeBouns, uim, "onFreeBounsClick");
			Button(Kit("RewardExitBtn", made["RewardPanel"].transform), uim, "onRewardPopupExit");
			Button(Kit("RemoveAdsExitBtn", made["RemoveAdsPanel"].transform), uim, "onRemoveAdsPopupExit");
			Button(uim.SettingButtons.SaveBtn, uim, "onSaveDataClick");
			Button(uim.SettingButtons.LoadBtn, uim, "onLoadDataClick");
			Button(uim.SettingButtons.DataYesBtn, uim, "onDataYesClick");
			Button(uim.SettingButtons.DataNoBtn, uim, "onDataNoClick");
			Button(uim.SettingButtons.DataOKBtn, uim, "onDataOKClick");
			Button(Kit("ReviewYesBtn", uim.GameOverButtons.YesNoButton.transform), uim, "onReviewYesClick");
			Button(Kit("ReviewNoBtn", uim.GameOverButtons.YesNoButton.transform), uim, "onReviewNoClick");
			Button(uim.GameOverButtons.ExitOK, uim, "onReviewOKClick");
			Button(uim.GameOverButtons.ReStartBtn, uim, "onReStartGame");
			Button(uim.GameOverButtons.CharShowBtn, uim, "CharacterShotBtnClick");
			Button(uim.GameOverButtons.MoreGames, uim, "onMoreGamesClick");
			Button(uim.AdsMovieUI.RemoveAdsIcon, uim, "onRemoveAdsClick");
			Button(Kit("RemoveAdsLowBtn", uim.AdsMovieUI.RemoveAdsLowPanel.transform), uim, "onRemoveAdsLow");
			Button(Kit("RemoveAdsHighBtn", uim.AdsMovieUI.RemoveAdsHighPanel.transform), uim, "onRemoveAdsHigh");
			Button(Kit("PauseBtn", made["GameUIPanel"].transform), uim, "onPauseClick");
			Button(Kit("PauseCancelBtn", made["PausePanel"].transform), uim, "onPauseCancel");
			Button(uim.InGameUI.LeftTouch, uim, "onLeftButton");
			Button(uim.InGameUI.RightTouch, uim, "onRightButton");
			AdmobManager admob = GameObject.Find("GPGS").GetComponent<AdmobManager>();
			// The GPGS object comes from BuildIntro. If it is gone, the Find returns null and this
			// line fails.
			Button(uim.MainMenuInfo.MovieAds, admob, "ShowRewardVideoAD");
			Button(uim.AdsMovieUI.WatchingButton, admob, "ShowRewardVideoAD");
			Button(skillIcon.objIcon, skillIcon, "onSkillUIIconClick");
			Button(Kit("SkillPopupCancel", skillIcon.objPopup.transform), skillIcon, "onSkillUICancelClick");

			// Popups and overlays start hidden, as saved in the scene.
			foreach (string n in new[] { "PausePanel", "ExitPanle", "CrossExit", "uiLock", "AdsMoviePanle", "RemoveAdsPanel", "RewardPanel", "DataPanel", "BuyExpPanel", "LockPopupPanel", "LvPopupPanel", "ReviewPopup", "RevivalObject", "SettingPanel", "objPopup", "GameOverPanel", "GameUIPanel", "OpeningPanel", "uiTutorialBG" })
				made[n].SetActive(false);
			// The fever banner objects come from the GameManager Fill and also start hidden.
			gm.FeverStartBG.SetActive(false);
			gm.FeverStartObj.SetActive(false);
			foreach (GameObject b in new[] { gm.mEventModeObj.RevivalStartBG, gm.mEventModeObj.RevivalStartObj, gm.mEventModeObj.RelayStartBG, gm.mEventModeObj.RelayStartObj, gm.ShareArrow, gm.NewBestScore,
				uim.InGameUI.ArrowLeft, uim.InGameUI.ArrowRight, uim.InGameUI.FeverBG, uim.GameOverButtons.ExitOK })
				b.SetActive(false);
		}

		/// <summary>
		/// Player.Tap calls this target and method by name when the tapped object has no
		/// UIEventListener.onClick. A second button with the same object name replaces the earlier
		/// entry.
		/// </summary>
		static void Button(GameObject go, Component target, string method)
		{
			Buttons[go.name] = new KeyValuePair<Component, string>(target, method);
		}
	}
}
