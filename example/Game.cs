// The start: does Unity's part (the loading scene, the FramGame scene built in code with its fields
// wired as the Inspector would, the frames) and the player's (typed lines from standard input).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// The first argument, if any, is the host answer file; every line read from standard input is
	/// then run as a command until input ends.
	/// </summary>
	public static void Main(string[] args)
	{
		start(args.Length > 0 ? args[0] : null);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			run(line);
		}
	}

	// Without a file there is no host. Runs frames until FramGame is open and has had its first answers.
	public static void start(string activityFile)
	{
		// Activity's constructor parses the whole file as one JSON object, so a missing file or
		// bad JSON throws here before any scene loads.
		Activity.current = activityFile == null ? null : new Activity(activityFile);
		// LoadScene looks the name up in this table, so a scene name that is not registered here
		// throws KeyNotFoundException.
		SceneManager.scenes["LoadIngGame"] = buildLoading;
		SceneManager.scenes["FramGame"] = buildFarm;
		SceneManager.LoadScene("LoadIngGame");
		// Find searches only active objects, so the loop ends on the frame Form_land is built and
		// active; 1000 frames are 20 seconds of game clock at 20 ms a frame.
		for (int frames = 0; GameObject.Find("Form_land") == null; frames++)
		{
			if (frames == 1000)
			{
				throw new InvalidOperationException("FramGame did not open");
			}
			Engine.frame();
		}
		// Host answers requested during that frame's Start calls are queued with Engine.nextFrame,
		// so one more frame delivers them.
		Engine.frame();
	}

	public static void run(string line)
	{
		// Empty entries are dropped, so a blank or all-space line gives an empty array and falls
		// into the null case.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "wait":
				// "wait 0.1" runs frames until the clock has moved 100 ms, that is five frames;
				// the invariant culture reads the dot as a decimal point whatever the machine's
				// locale.
				Engine.run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "answer":
				int json = line.IndexOf('{');
				// The key is the text between the six characters of "answer" and the first '{',
				// trimmed: "answer getUnlockLand 3 1 {...}" stores under "getUnlockLand 3 1"; the
				// line must contain '{'. Without a host the line is ignored.
				Activity.current?.answers[line.Substring(6, json - 6).Trim()] = line.Substring(json);
				break;
			case "show":
				Engine.roots.ToList().ForEach(root => show(root, 0));
				break;
			default:
				// Any other first word names an object to press.
				press(words);
				break;
		}
	}

	// A button press: the message to that active object, then one frame.
	static void press(string[] words)
	{
		// Find returns the first active object with that name in roots order, so a name shared by
		// several objects reaches only the first.
		GameObject target = GameObject.Find(words[0]);
		if (target == null || words.Length < 2)
		{
			Console.WriteLine("no active object " + words[0] + " to press");
			return;
		}
		object arg = null;
		if (words.Length > 2)
		{
			// "land3 onClickLandType 1" sends the int 1; a third word that is not a number goes as
			// a string, and words after it are ignored.
			arg = int.TryParse(words[2], out int number) ? number : words[2];
		}
		target.SendMessage(words[1], arg);
		// The message runs first, then one frame; a host answer to a call made by the message
		// needs a further frame, which is why the commands are followed by a wait.
		Engine.frame();
	}

	/// <summary>
	/// Prints one line per active object, indented two spaces per depth, with its text, sprite,
	/// partial fill, texture size and nonzero position; an inactive object hides its whole subtree.
	/// </summary>
	static void show(GameObject obj, int depth)
	{
		if (!obj.activeSelf)
		{
			return;
		}
		string line = new string(' ', depth * 2) + obj.name;
		Text text = obj.GetComponent<Text>();
		SpriteRenderer picture = obj.GetComponent<SpriteRenderer>();
		Image image = obj.GetComponent<Image>();
		RawImage raw = obj.GetComponent<RawImage>();
		Vector3 at = obj.transform.localPosition;
		if (text != null)
		{
			line += " \"" + text.text + "\"";
		}
		if (picture?.sprite != null)
		{
			line += " sprite=" + picture.sprite.name;
		}
		// Only partial fills print, so full bars stay quiet; "0.##" prints a quarter as 0.25.
		if (image != null && image.fillAmount < 1)
		{
			line += " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
		}
		if (raw?.texture != null)
		{
			// The count is the raw byte length that the Texture2D holds.
			line += " texture=" + raw.texture.GetRawTextureData().Length + " bytes";
		}
		if (at.x != 0 || at.y != 0)
		{
			line += " at (" + at.x.ToString(CultureInfo.InvariantCulture) + ", " + at.y.ToString(CultureInfo.InvariantCulture) + ")";
		}
		Console.WriteLine(line);
		for (int i = 0; i < obj.transform.childCount; i++)
		{
			show(obj.transform.GetChild(i).gameObject, depth + 1);
		}
	}

	static void buildLoading()
	{
		wire(make<LoadIngGame>("LoadIngGame", null), true);
	}

	static void buildFarm()
	{
		// Prefabs lie under an inactive object: their clones are active.
		Transform prefabs = make("prefabs", null, false).transform;

		TitleControl title = make<TitleControl>("TitleView", null);
		title.url = "file://" + Path.Combine(AppContext.BaseDirectory, "title.png");
		wire(title, true);
		// Wiring made the countdown text active, so it starts hidden here.
		title.cloudSpeedTimeTv.gameObject.SetActive(false);

		DialogControl dialog = make<DialogControl>("dialog", null);
		// mask and getGoodsDialog are set before wiring so wire skips them as non-null fields, and
		// they start inactive.
		dialog.dialog = make("mask", dialog.transform, false);
		dialog.getGoodsDialog = make("getGoodsDialog", dialog.transform, false);
		dialog.goodsSprit = wareTile("goodsSprit", dialog.getGoodsDialog.transform);
		wire(dialog, false);
		// The count text is moved under cloud_speed and made active, so it shows whenever that
		// dialog is open.
		dialog.cloudSpeedNumTv.transform.parent = dialog.cloud_speed.transform;
		dialog.cloudSpeedNumTv.gameObject.SetActive(true);

		ToastManager toasts = make<ToastManager>("toast", null);
		toasts.gameObject.tag = "toast";
		// A clone of this prefab copies its activeSelf, which is true, so it is active once it
		// leaves the inactive prefabs parent.
		toasts.toast = make<ToastHandler>("Toast", prefabs);
		toasts.toast.moveY = 100;
		wire(toasts.toast, true);

		FarmControl farm = make<FarmControl>("Form_land", null);
		farm.cloudSpeedAnim = make("cloudSpeedAnim", prefabs);
		wire(farm, true);
		// One water prefab is shared by all nine lands.
		GameObject water = make("acceleratedWater", prefabs);
		// The crop names become the tags of land1 to land9 in this order.
		string[] crops = { "白菜", "番茄", "南瓜", "萝卜", "玉米", "茄子", "西瓜", "葡萄", "草莓" };
		for (int i = 0; i < crops.Length; i++)
		{
			LandControl land = make<LandControl>("land" + (i + 1), farm.transform);
			land.gameObject.tag = crops[i];
			land.greenLand = make("greenLand", land.transform);
			// greenLand and paiziView exist before wiring so wire leaves them; paiziView starts
			// hidden.
			land.paiziView = make("paiziView", land.greenLand.transform, false);
			land.unLock_nameTv = make<Text>("unLock_nameTv", land.paiziView.transform);
			land.unLock_priceTv = make<Text>("unLock_priceTv", land.paiziView.transform);
			land.acceleratedWaterParentObj = make("acceleratedWaterParentObj", land.transform);
			land.acceleratedWaterObj = water;
			wire(land, false);
			// The seed and crop picture components live on the land object but draw into the
			// unPlantLand and pipe_fruit renderers that wiring created.
			pictures(land.gameObject, land.unPlantLand.AddComponent<SpriteRenderer>(), land.pipe_fruit.AddComponent<SpriteRenderer>());
		}

		make<LoadImageMgr>("LoadImageMgr", null);

		HomeWareControl ware = make<HomeWareControl>("HomeWare", null);
		ware.gameObject.AddComponent<Toggle>().isOn = true;
		ware.wareItem = wareTile("wareItem", prefabs);
		wire(ware, true);

		OrderControl order = make<OrderControl>("Order", null);
		Order_item tile = make<Order_item>("order_item", prefabs);
		// One sprite per SeedType value, named seed_ plus the value, so show prints names such as
		// seed_BAI_CAI.
		tile.Sprites = Enum.GetValues<Order_item.SeedType>().Select(t => new Order_item.SeedSprite { seedType = t, seedsprite = new Sprite("seed_" + t) }).ToArray();
		wire(tile, true);
		// The same prefab tile serves both the order list and the dialog list.
		order.order_item = order.order_List_itemDialog = tile.gameObject;
		wire(order, true);

		make<UnityToAndroid>("Buttons", null);
	}

	/// <summary>
	/// Sprites follow the enums' declaration order, one per name, plus three accelerator sprites,
	/// so their array index matches the id minus one that WareItem looks up.
	/// </summary>
	static GameObject wareTile(string name, Transform parent)
	{
		WareItem item = make<WareItem>(name, parent);
		item.spriteCompent = item.gameObject.AddComponent<SpriteRenderer>();
		item.fruitSprites = Enum.GetNames<RipeFruit.SeedType>().Select(t => new Sprite("fruit_" + t)).ToArray();
		item.seedSprites = Enum.GetNames<seed.SeedType>().Select(t => new Sprite("seed_" + t)).ToArray();
		item.jsjSprites = new[] { new Sprite("jsj_1"), new Sprite("jsj_2"), new Sprite("jsj_3") };
		wire(item, true);
		return item.gameObject;
	}

	static void pictures(GameObject obj, SpriteRenderer seedRenderer, SpriteRenderer fruitRenderer)
	{
		seed seedPicture = obj.AddComponent<seed>();
		seedPicture.Sprites = Enum.GetValues<seed.SeedType>().Select(t => new seed.SeedSprite { seedType = t, seedsprite = new Sprite("seed_" + t) }).ToArray();
		seedPicture.spriteCompent = seedRenderer;
		RipeFruit fruit = obj.AddComponent<RipeFruit>();
		fruit.Sprites = Enum.GetValues<RipeFruit.SeedType>().Select(t => new RipeFruit.RipeFruitSprite { seedType = t, fruitsprite = new Sprite("fruit_" + t) }).ToArray();
		fruit.spriteCompent = fruitRenderer;
	}

	// As the Inspector would: each empty GameObject or component field gets a child named after it.
	static void wire(Component owner, bool active)
	{
		// Only public instance fields that are still null get wired: a GameObject field gets an
		// empty child, a Component field gets a child carrying that component, and fields of other
		// types such as Sprite arrays are left as they are.
		foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.GetValue(owner) == null))
		{
			if (field.FieldType == typeof(GameObject))
			{
				// Each child is named after its field, which is how names like coinNumTv come to
				// appear in show and in Find.
				field.SetValue(owner, make(field.Name, owner.transform, active));
			}
			else if (field.FieldType.IsSubclassOf(typeof(Component)))
			{
				field.SetValue(owner, make(field.Name, owner.transform, active).AddComponent(field.FieldType));
			}
		}
	}

	static GameObject make(string name, Transform parent, bool active = true)
	{
		GameObject obj = new GameObject(name);
		// Setting the parent and then the active state each try to run Awake, which does nothing
		// while a scene is being built because Engine.loading is set.
		obj.transform.parent = parent;
		obj.SetActive(active);
		return obj;
	}

	static T make<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return make(name, parent, active).AddComponent<T>();
	}
}
