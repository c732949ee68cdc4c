// Stand-in for the home scene and its two prefabs (dragon, dirt pile), which are Unity assets: it
// builds what they hold and wires every public field. Art and sound are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class HomeScene {
	/// <summary>Leaves any earlier scene, loads this one and plays its first frame.</summary>
	public static GameHomeControl Load() {
		Player.Clear();
		GameObject root = new GameObject("HomeScene");
		root.SetActive(false);
		GameObject music = Child("Music_Background", root);
		MusicPlayerControl player = music.AddComponent<MusicPlayerControl>();
		player.m_AudioSource = music.AddComponent<AudioSource>();
		player.m_CrowClip = new AudioClip { name = "crow" };
		GameObject toast = Child("Toast", root);
		toast.AddComponent<ToastUtil>().m_ToastText = toast.AddComponent<Text>();
		GameObject prefabs = Child("Prefabs", root);
		prefabs.SetActive(false);
		GameObject home = Child("Home", root);
		GameHomeControl control = home.AddComponent<GameHomeControl>();
		control.ShopTransform = Child("Shop", root).transform;
		control.ShopTransform.localPosition = new Vector3(400, 300);
		control.ChickenPrefab = Dragon(prefabs);
		control.BianBianPrefab = Child("BianBian", prefabs);
		GameBianBianControl pile = control.BianBianPrefab.AddComponent<GameBianBianControl>();
		pile.CleanBianBianObj = Child("CleanBianBianObj", control.BianBianPrefab);
		pile.CleanBianBianObj.SetActive(false);
		State(control.BianBianPrefab.AddComponent<Animator>(), "CleanBianbianAnim", "CleanBianBianEnd");
		root.SetActive(true);
		Player.Run(Player.deltaTime);
		return control;
	}

	static GameObject Dragon(GameObject prefabs) {
		GameObject dragon = Child("Dragon", prefabs);
		GameObject body = Child("Chicken", dragon);
		body.AddComponent<Animator>();
		ChickenData data = body.AddComponent<ChickenData>();
		ChickenAnim anim = body.AddComponent<ChickenAnim>();
		ChickenControl control = body.AddComponent<ChickenControl>();
		data.EatGameObject = Button("Eat", body);
		data.ShengbingGameObject = Button("Shengbing", body);
		data.FanzaoGameObject = Button("Fanzao", body);
		data.ChulanGameObjece = Button("Chulan", body);
		data.m_PorgressBar = Child("Progress", body).AddComponent<Image>();
		data.m_ProgressTv = Child("ProgressText", body).AddComponent<Text>();
		data.StatusPos = Child("StatusPos", body);
		control.GuideHand = Child("GuideHand", body);
		anim.EatFoodObj = Effect("EatFood", body, control, "ChickenEatFoodAnimEnd");
		anim.EatSuperFoodObj = Effect("EatSuperFood", body, control, "ChickenEatSuperFoodAnimEnd");
		anim.CureObj = Effect("Cure", body, control, "ChickenCureAnimEnd");
		anim.CleanBugObj = Effect("CleanBug", body, control, "ChickenCleanBugEnd");
		return dragon;
	}

	static GameObject Effect(string name, GameObject body, ChickenControl control, string endEvent) {
		GameObject effect = Child(name, body);
		effect.SetActive(false);
		ChickenStatusAnim anim = effect.AddComponent<ChickenStatusAnim>();
		anim.m_AnimationName = name + "Anim";
		anim.m_ChickenControl = control;
		State(effect.AddComponent<Animator>(), anim.m_AnimationName, endEvent);
		return effect;
	}

	/// <summary>A state that plays 1.5 s, then sends its end event.</summary>
	static void State(Animator animator, string stateName, string endEvent) {
		animator.m_States[stateName] = new KeyValuePair<float, string>(1.5f, endEvent);
	}

	static GameObject Button(string name, GameObject body) {
		GameObject button = Child(name, body);
		button.AddComponent<CanvasGroup>();
		return button;
	}

	static GameObject Child(string name, GameObject parent) {
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		return obj;
	}

	/// <summary>The dragon shown with that id, or null.</summary>
	public static ChickenControl Find(int id) {
		foreach (ChickenControl c in Each<ChickenControl>()) {
			if (c.m_ChickenId == id) {
				return c;
			}
		}
		return null;
	}

	/// <summary>The scripts of that kind on the home object's children: the dragons or the piles.</summary>
	public static List<T> Each<T>() {
		List<T> found = new List<T>();
		Transform home = GameObject.Find("Home").transform;
		for (int i = 0; i < home.childCount; i++) {
			T c = home.GetChild(i).gameObject.GetComponentInChildren<T>();
			if (c != null) {
				found.Add(c);
			}
		}
		return found;
	}

	static readonly string[] s_Buttons = { "feed", "cure", "calm", "sell" };

	static GameObject ButtonOf(ChickenControl dragon, string button) {
		ChickenData data = dragon.GetComponent<ChickenData>();
		GameObject[] all = { data.EatGameObject, data.ShengbingGameObject, data.FanzaoGameObject, data.ChulanGameObjece };
		return all[System.Array.IndexOf(s_Buttons, button)];
	}

	/// <summary>The dragon's shown buttons, e.g. "feed" or "cure"; "" when all are hidden.</summary>
	public static string Shown(ChickenControl dragon) {
		return string.Join(",", System.Array.FindAll(s_Buttons, b => ButtonOf(dragon, b).GetComponent<CanvasGroup>().blocksRaycasts));
	}

	/// <summary>
	/// A tap on a dragon's button (feed, cure, calm, sell), as its onClick in the prefab; false when
	/// the button is hidden and so takes no tap.
	/// </summary>
	public static bool Tap(ChickenControl dragon, string button) {
		if (!ButtonOf(dragon, button).GetComponent<CanvasGroup>().blocksRaycasts) {
			return false;
		}
		if (button == "feed") {
			dragon.OnClickEatFood();
		} else if (button == "cure") {
			dragon.OnClickShengbing();
		} else if (button == "calm") {
			dragon.OnClickFanzao();
		} else {
			dragon.OnClickChulan();
		}
		return true;
	}
}
