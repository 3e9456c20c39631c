/*
 * Builds each scene's objects in code for the Host, which runs the builder registered under a
 * scene name and wakes the active objects once the builder returns. Title and StageSelect share
 * one builder, which adds the stage buttons only for the selection screen, and Stage_A and
 * MainGame share the stage builder. The stage builder creates prefabs, lists them through Add in
 * Catalogue, wires them into the GameManager and the other scripts, and at its end hands every
 * catalogued object to Host.Prefab so that they leave play and serve as templates. Fill uses
 * reflection to give null public fields of a script placeholder clips, silent sounds or the impact
 * prefab.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The player's part: builds each scene's objects in code, only what the scripts look up or
/// reference. Art is blank placeholders; clips are placeholders named as the scripts play them.
/// </summary>
public static class Scenes
{
	/// <summary>The prefabs a level designer can place into the running scene, by name.</summary>
	public static readonly Dictionary<string, GameObject> Catalogue = new Dictionary<string, GameObject>();

	/// <summary>
	/// Both the selection screen and the stage builder register these names in Host.Resources as
	/// blank textures.
	/// </summary>
	static readonly string[] textures = {
		"Fire1", "Fire2", "scopeTarget", "zombie_01", "zombie_02", "zombie_03", "zombie_04", "zombie_05",
		"zomGirl_01", "zomGirl_02", "zomGirl_03", "zDog_01", "zDog_02", "zDog_03",
		"people_01", "people_02", "people_03", "people_04", "StageClearImage", "StageImage", "StageNonImage" };

	/// <summary>Registers the scenes; the first one is "Title".</summary>
	public static void Register()
	{
		// The flag selects the selection screen, which adds the texture resources, fourteen stage
		// buttons and the next button.
		Host.Scenes["Title"] = () => Title(false);
		Host.Scenes["StageSelect"] = () => Title(true);
		// Both stage names build the same stage.
		Host.Scenes["Stage_A"] = Stage;
		Host.Scenes["MainGame"] = Stage;
	}

	/// <summary>
	/// Creates a named object; x, y and z are local to the parent, or world coordinates when parent
	/// is null.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A child at the parent's origin that carries a Renderer; several scripts take it as their
	/// ManMapping field.
	/// </summary>
	static GameObject Model(GameObject parent, string name = "ManMapping")
	{
		GameObject m = Obj(name, parent, 0, 0, 0);
		m.AddComponent<Renderer>();
		return m;
	}

	/// <summary>
	/// Shapes the collider by its type: for a box, sx, sy and sz give the size; for a sphere, sx is
	/// the radius and sy and sz are unused; for a capsule, sx is the radius and sy the height. cy
	/// raises only the centre's local y. Example: Box&lt;CapsuleCollider&gt;(dogBody, 0.8f, 0.6f,
	/// 1.6f, 0) gives centre (0, 0.8, 0), radius 0.6 and height 1.6.
	/// </summary>
	static T Box<T>(GameObject go, float cy, float sx, float sy, float sz) where T : Collider, new()
	{
		T c = go.AddComponent<T>();
		BoxCollider b = c as BoxCollider;
		if (b != null) { b.center = new Vector3(0, cy, 0); b.size = new Vector3(sx, sy, sz); }
		SphereCollider s = c as SphereCollider;
		if (s != null) { s.center = new Vector3(0, cy, 0); s.radius = sx; }
		CapsuleCollider k = c as CapsuleCollider;
		if (k != null) { k.center = new Vector3(0, cy, 0); k.radius = sx; k.height = sy; }
		return c;
	}

	/// <summary>
	/// Gives each empty clip field of the script a placeholder clip named after the field (added to
	/// anim), each empty sound field a silent clip, each empty effect field the impact prefab, and
	/// adds the extra clips the script plays by name.
	/// </summary>
	static Animation Fill(MonoBehaviour script, Animation anim, GameObject impact, params string[] names)
	{
		// Walks from the script's own type up through its base types, stopping at MonoBehaviour,
		// and reads only the public instance fields each type declares itself.
		for (System.Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				// Fields the builder set before calling Fill keep their values; only null fields
				// get placeholders.
				if (f.GetValue(script) != null) continue;
				// Clip fields are filled only when an Animation is passed; with anim null they
				// stay null.
				if (f.FieldType == typeof(AnimationClip) && anim != null)
				{
					// Fields whose names start with shotPose get a 2.5 second clip and all others
					// a 1 second clip, and each clip is registered in anim under the field's name.
					var clip = new AnimationClip(f.Name, f.Name.StartsWith("shotPose") ? 2.5f : 1f);
					anim.AddClip(clip, clip.name);
					f.SetValue(script, clip);
				}
				else if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
				else if (f.FieldType == typeof(GameObject) && (f.Name.StartsWith("ipt_") || f.Name.StartsWith("impect") || f.Name == "explosionParticle"))
					f.SetValue(script, impact);
			}
		// With no extra names the loop does nothing, so a null anim is fine there; every call that
		// passes names also passes an Animation.
		foreach (string n in names) anim.AddClip(new AnimationClip(n, 1f), n);
		return anim;
	}

	/// <summary>
	/// Placed at (0, 2.5, -10) and tagged MainCamera, the tag Unity's Camera.main looks for.
	/// </summary>
	static GameObject Camera()
	{
		GameObject cam = Obj("Main Camera", null, 0, 2.5f, -10, "MainCamera");
		cam.AddComponent<Camera>();
		return cam;
	}

	static void Title(bool select)
	{
		Camera();
		var title = Obj("Title", null, 0, 0, 0).AddComponent<Title>();
		GameObject cobra = Obj("Cobra", null, 0, 0, 5);
		title.CobraAni = Fill(title, cobra.AddComponent<Animation>(), null);
		// The three weapon models share one offset under Cobra.
		title.objWeapon1 = Obj("Weapon1", cobra, 0.3f, 1.2f, 0.3f);
		title.objWeapon2 = Obj("Weapon2", cobra, 0.3f, 1.2f, 0.3f);
		title.objWeapon3 = Obj("Weapon3", cobra, 0.3f, 1.2f, 0.3f);
		// Weapon3 starts inactive, while the first two stay active.
		title.objWeapon3.SetActive(false);
		title.skin = new GUISkin();
		// The plain title screen ends here, without textures or buttons.
		if (!select) return;
		foreach (string n in textures) Host.Resources[n] = new Texture2D(n);
		for (int i = 1; i <= 14; i++)
		{
			// Buttons 1 to 7 form the top row at y 4 and 8 to 14 the bottom row at y 1.5, with x
			// running from -6 to 6 in steps of 2. Example: i = 9 gives (9 - 1) % 7 = 1, so x = -4
			// and y = 1.5.
			GameObject b = Obj("Button" + i, null, -6 + 2 * ((i - 1) % 7), i <= 7 ? 4 : 1.5f, 0, "SelectStage");
			var button = b.AddComponent<BigStage_A>();
			button.buttonNum = i;
			Box<BoxCollider>(b, 0, 1.6f, 1.6f, 0.2f);
			b.AddComponent<Renderer>();
			Fill(button, b.AddComponent<Animation>(), null, "Ani_Open", "Ani_Shake");
		}
		GameObject next = Obj("NextButton", null, 8, 0, 0, "NextButton");
		Box<BoxCollider>(next, 0, 1.6f, 1.6f, 0.2f);
		title.nextButton = next.transform;
	}

	static void Stage()
	{
		// Catalogue is static, so without this clear the prefabs from an earlier stage load would
		// stay listed for spawn.
		Catalogue.Clear();
		foreach (string n in textures) Host.Resources[n] = new Texture2D(n);
		GameObject cam = Camera();

		// The impact prefab is built first because Fill hands it to the effect fields of every
		// script built after it.
		GameObject impact = Add("Impect", new GameObject("Impect"));
		impact.AddComponent<Impect_Delay>();
		Host.Resources["Impect/impect_BulletBauns"] = impact;

		GameObject coin = new GameObject("prefab_Coin");
		Fill(coin.AddComponent<Coin>(), null, impact);
		coin.AddComponent<Renderer>();
		Box<SphereCollider>(coin, 0, 0.4f, 0, 0);
		Host.Resources["prefab_Coin"] = Add("prefab_Coin", coin);

		// The Rigidbody lets the frame loop move the bullet and lets it touch colliders that have
		// no Rigidbody of their own.
		GameObject bullet = Add("Bullet", new GameObject("Bullet") { tag = "Bullet" });
		Fill(bullet.AddComponent<Bullet>(), null, impact);
		Box<SphereCollider>(bullet, 0, 0.2f, 0, 0);
		bullet.AddComponent<Rigidbody>();

		GameObject gmObj = Obj("GameManager", null, 0, 1.5f, -9);
		var gm = gmObj.AddComponent<GameManager>();
		var music = gmObj.AddComponent<AudioSource>();
		Fill(gm, null, impact);
		// sndStage is the silent placeholder that Fill set just above, so Fill must run before
		// this line or the source would get a null clip.
		music.clip = gm.sndStage;
		music.loop = true;
		music.Play();
		gm.skin = new GUISkin();
		// Each weapon writes its shot and reload clips straight into the manager's fields through
		// the out parameters.
		gm.weapon1 = Weapon(gmObj, 1, out gm.weapon1_shot, out gm.weapon1_Relode);
		gm.weapon2 = Weapon(gmObj, 2, out gm.weapon2_shot, out gm.weapon2_Relode);
		gm.weapon3 = Weapon(gmObj, 3, out gm.weapon3_shot, out gm.weapon3_Relode);
		gm.FireImpect = Obj("FireImpect", gmObj, 0, 0, 1);
		gm.FireImpect.AddComponent<Renderer>();
		gm.spPoint = gmObj.transform;
		gm.Bullet = bullet;
		// Placed one unit in front of the camera as its child.
		gm.DamigeGUI = Obj("DamigeGUI", cam, 0, 0, 1);
		gm.DamigeGUI.AddComponent<Renderer>();
		gm.DamigeGUI.AddComponent<DamigeGUI>();
		GameObject pause = Obj("Pause", null, 0, 0, 0);
		// The pause root starts inactive; paush_main refers to its transform.
		pause.SetActive(false);
		gm.paush_main = pause.transform;

		// Shared by the three waypoint enemies below; WayPoint_Player and Target sit at the same
		// spot, (0, 0, 1.5).
		GameObject way1 = Obj("WayPoint1", null, 4, 0, 12), wayPlayer = Obj("WayPoint_Player", null, 0, 0, 1.5f);
		GameObject target = Obj("Target", null, 0, 0, 1.5f);

		// Zombie: the body under a root that its death removes, and its head zone.
		GameObject zom1 = new GameObject("Prefab_zom1"), body = Obj("zombie", zom1, 0, 0, 0, "Zombie");
		var zombie = body.AddComponent<Ai_zombie_Base>();
		zombie._collider = body.AddComponent<BoxCollider>();
		zombie._animation = Fill(zombie, body.AddComponent<Animation>(), impact);
		zombie.ManMapping = Model(body);
		// The head sits 3.4 up with a sphere of radius 0.4, and its script's Ai_zombie field
		// points at the body, not the root.
		GameObject head = Obj("head", body, 0, 3.4f, 0, "Zombie");
		Box<SphereCollider>(head, 0, 0.4f, 0, 0);
		var headPoint = head.AddComponent<DamigePoint_Head>();
		headPoint.Ai_zombie = body;
		headPoint.ipt_Dmg1 = impact;
		// The root zom1, not the body, becomes the prefab, so a copy brings along the body and its
		// head.
		gm.Prefab_zom1 = Add("Prefab_zom1", zom1);

		GameObject zom2 = new GameObject("Prefab_zom2"), dogBody = Obj("dog", zom2, 0, 0, 0, "Zombie");
		var dog = dogBody.AddComponent<Ai_zombie_Dog>();
		dog._collider = Box<CapsuleCollider>(dogBody, 0.8f, 0.6f, 1.6f, 0);
		dog._animation = Fill(dog, dogBody.AddComponent<Animation>(), impact);
		dog.ManMapping = Model(dogBody);
		gm.Prefab_zom2 = Add("Prefab_zom2", zom2);

		GameObject zom3 = new GameObject("Prefab_zom3"), girlBody = Obj("girl", zom3, 0, 0, 0, "Zombie");
		var girl = girlBody.AddComponent<Ai_zombie_Girl>();
		Box<BoxCollider>(girlBody, 1.6f, 1, 3.2f, 1);
		girl._animation = Fill(girl, girlBody.AddComponent<Animation>(), impact);
		Model(girlBody, "zomGirl");
		gm.Prefab_zom3 = Add("Prefab_zom3", zom3);

		// Mid zombie: fourteen hit zones, two for each body part (Dwhat 1..7).
		GameObject zom4 = new GameObject("Prefab_zom4"), midBody = Obj("mid", zom4, 0, 0, 0, "Zombie");
		var mid = midBody.AddComponent<Ai_zombie_Mid>();
		mid._animation = Fill(mid, midBody.AddComponent<Animation>(), impact);
		mid.damigeGUI = gm.DamigeGUI;
		Model(midBody, "mid_model");
		// Fourteen (x, y) pairs; row i belongs to part i / 2 + 1. Example: i = 5 gives the name
		// zone3, Dwhat 3, at (0.8, 1.7).
		float[,] zones = { { -0.2f, 3.4f }, { 0.2f, 3.4f }, { -0.25f, 2.7f }, { 0.25f, 2.7f }, { 0.8f, 2.2f }, { 0.8f, 1.7f },
			{ -0.8f, 2.2f }, { -0.8f, 1.7f }, { 0.3f, 0.9f }, { 0.3f, 0.3f }, { -0.3f, 0.9f }, { -0.3f, 0.3f }, { -0.25f, 2f }, { 0.25f, 2f } };
		for (int i = 0; i < 14; i++)
		{
			GameObject zone = Obj("zone" + (i / 2 + 1), midBody, zones[i, 0], zones[i, 1], 0.3f, "Zombie");
			Box<BoxCollider>(zone, 0, 0.4f, 0.4f, 0.3f);
			zone.AddComponent<Renderer>();
			var point = zone.AddComponent<DamigePoint_mid>();
			Fill(point, null, impact);
			point.mid_01 = midBody;
			point.Dwhat = i / 2 + 1;
		}
		gm.Prefab_zom4 = Add("Prefab_zom4", zom4);

		GameObject zom5 = new GameObject("Prefab_zom5"), airBody = Obj("airMon", zom5, 0, 0, 0, "Zombie");
		var air = airBody.AddComponent<Ai_airMon>();
		air._collider = Box<BoxCollider>(airBody, 0, 1.2f, 1, 1.2f);
		air._animation = Fill(air, airBody.AddComponent<Animation>(), impact);
		air.ManMapping = Model(airBody);
		gm.Prefab_zom5 = Add("Prefab_zom5", zom5);

		GameObject peopleRoot = new GameObject("Prefab_people"), person = Obj("people", peopleRoot, 0, 0, 0, "People");
		var people = person.AddComponent<Ai_people>();
		Box<BoxCollider>(person, 0.9f, 0.8f, 1.8f, 0.6f);
		people._animation = Fill(people, person.AddComponent<Animation>(), impact);
		people.ManMapping = Model(person).transform;
		gm.Prefab_people = Add("Prefab_people", peopleRoot);

		GameObject plan = new GameObject("obj_textPlan01") { tag = "BaseObj" };
		var textPlan = plan.AddComponent<Base_TextPlan>();
		Box<BoxCollider>(plan, 1, 2, 2, 0.2f);
		textPlan.baseAni = Fill(textPlan, plan.AddComponent<Animation>(), impact);
		gm.obj_textPlan01 = Add("obj_textPlan01", plan);

		// Worm tree with its egg beside it; both spawn the worm prefab.
		GameObject wormRoot = new GameObject("warm"), wormBody = Obj("worm", wormRoot, 0, 0, 0, "Zombie");
		var worm = wormBody.AddComponent<Ai_zombie_warm>();
		worm._collider = Box<BoxCollider>(wormBody, 0.5f, 0.7f, 1, 1);
		worm._animation = Fill(worm, wormBody.AddComponent<Animation>(), impact);
		worm.ManMapping = Model(wormBody);
		// The worm prefab is catalogued but not given to the GameManager; the tree and the egg
		// hold it as warm.
		Add("warm", wormRoot);
		GameObject treeRoot = new GameObject("obj_warmTree"), treeBody = Obj("warmTree", treeRoot, 0, 0, 0, "BaseObj");
		var tree = treeBody.AddComponent<Obj_warmTree>();
		tree._collider = Box<BoxCollider>(treeBody, 1.5f, 1.5f, 3, 1.5f);
		Fill(tree, null, impact);
		tree.warm = wormRoot;
		tree.GameManager = gmObj.transform;
		// The egg is a child of the tree's root, 1.8 to the side, so copying obj_warmTree copies
		// both.
		GameObject eggBody = Obj("warmEgg", treeRoot, 1.8f, 0, 0, "BaseObj");
		var egg = eggBody.AddComponent<Obj_warmEgg>();
		egg._collider = Box<SphereCollider>(eggBody, 0.5f, 0.5f, 0, 0);
		Fill(egg, null, impact);
		egg.warm = wormRoot;
		// warmTree points inside the same prefab, so Host.Clone redirects a copy's egg to the
		// copied tree, while GameManager, which is outside the prefab, still refers to the scene
		// object.
		egg.warmTree = treeBody;
		egg.GameManager = gmObj;
		gm.obj_warmTree = Add("obj_warmTree", treeRoot);

		// Rocket launcher, its rocket and smoke, and the waypoint enemies that carry it.
		GameObject smoke = Add("Smoke", new GameObject("Smoke"));
		smoke.AddComponent<Smoke>();
		Particles(smoke);
		GameObject rocketObj = Add("Rocket", new GameObject("Rocket") { tag = "Rocket" });
		var thrust = rocketObj.AddComponent<ConstantForce>();
		// The force acts along the rocket's own forward axis; with the Host's step it adds 10
		// units per second of speed every second, so the rocket reaches 10 after 50 frames.
		thrust.relativeForce = new Vector3(0, 0, 10);
		rocketObj.AddComponent<Rigidbody>();
		Fill(rocketObj.AddComponent<Bomb>(), null, impact);
		Box<SphereCollider>(rocketObj, 0, 0.2f, 0, 0);
		Particles(Obj("trail", rocketObj, 0, 0, -0.3f));

		GameObject back = Add("Aizombie_Mid_Back", new GameObject("Aizombie_Mid_Back") { tag = "Zombie" });
		var midBack = back.AddComponent<Aizombie_Mid_Back>();
		Box<BoxCollider>(back, 1.6f, 1, 3.2f, 1);
		Fill(midBack, back.AddComponent<Animation>(), impact, "idle_01", "idle_02", "walk_01", "run_01", "attk_01", "attk_02", "dmg_01", "dmg_02", "dmg_03", "dmg_04");
		midBack.WayPoint1 = way1; midBack.WayPoint_Player = wayPlayer; midBack.Target = target;
		// The launcher gets the rocket prefab's ConstantForce component, not the rocket object
		// itself.
		midBack.RocketLauncher = Launcher(back, 0.3f, smoke, thrust);

		// The launcher ignores its root's collider, so the flyer's root carries one that touches nothing.
		GameObject flyerRoot = Add("Backup_airmonAni", new GameObject("Backup_airmonAni"));
		// Host.Colliders skips disabled colliders, so this one never takes part in contact tests.
		flyerRoot.AddComponent<BoxCollider>().enabled = false;
		GameObject flyerBody = Obj("airmon", flyerRoot, 0, 0, 0, "Zombie");
		var flyer = flyerBody.AddComponent<Backup_airmonAni>();
		Box<BoxCollider>(flyerBody, 1, 1, 1, 1);
		flyer._animation = Fill(flyer, flyerBody.AddComponent<Animation>(), impact, "opn_01", "opn_02", "opn_03");
		flyer.WayPoint1 = way1; flyer.WayPoint_Player = wayPlayer; flyer.Target = target;
		// Launcher returns the component; flyer's field takes its GameObject, while midBack's
		// takes the component.
		flyer.RocketLauncher = Launcher(flyerBody, 1.5f, smoke, thrust).gameObject;

		GameObject walkerRoot = Add("Ai_people_Back", new GameObject("Ai_people_Back"));
		GameObject walkerBody = Obj("people", walkerRoot, 0, 0, 0, "People");
		var walker = walkerBody.AddComponent<Ai_people_Back>();
		walkerBody.AddComponent<Renderer>();
		Box<BoxCollider>(walkerBody, 0.9f, 0.8f, 1.8f, 0.6f);
		walker._animation = Fill(walker, walkerBody.AddComponent<Animation>(), impact);
		walker.ManMapping = Model(walkerBody);
		walker.WayPoint1 = way1; walker.WayPoint_Player = wayPlayer; walker.Target = target;

		// Small props.
		GameObject sky = Add("Sky", new GameObject("Sky"));
		sky.AddComponent<Renderer>();
		sky.AddComponent<Sky>();
		GameObject bubble = Add("TextBubble", new GameObject("TextBubble"));
		bubble.AddComponent<Renderer>();
		bubble.AddComponent<TextBubble>();
		GameObject hud = Add("HUD", new GameObject("HUD"));
		hud.AddComponent<TimeScoreUI>();
		// HitPointUI gets the Camera component of the scene's camera.
		hud.AddComponent<HitPointUI>().player = cam.GetComponent<Camera>();

		// Runs after every Add: each catalogued object leaves the scene roots and is marked as an
		// asset along with its children, so none of its scripts is woken or updated.
		foreach (GameObject prefab in Catalogue.Values) Host.Prefab(prefab);
	}

	/// <summary>Puts a prefab in the catalogue; the scene takes them all out of play once built.</summary>
	static GameObject Add(string name, GameObject prefab)
	{
		// A repeated name replaces the earlier entry.
		Catalogue[name] = prefab;
		return prefab;
	}

	/// <summary>
	/// Clip names follow the pattern weapon2_shot and weapon2_Relode; the shot clip lasts 0.1 s and
	/// the reload clip 1 s.
	/// </summary>
	static GameObject Weapon(GameObject gm, int n, out AnimationClip shot, out AnimationClip reload)
	{
		GameObject w = Obj("weapon" + n, gm, 0.3f, -0.3f, 0.6f);
		w.SetActive(false);
		var anim = w.AddComponent<Animation>();
		shot = new AnimationClip("weapon" + n + "_shot", 0.1f);
		reload = new AnimationClip("weapon" + n + "_Relode", 1f);
		anim.AddClip(shot, shot.name);
		anim.AddClip(reload, reload.name);
		return w;
	}

	static void Particles(GameObject go)
	{
		go.AddComponent<ParticleEmitter>();
		go.AddComponent<ParticleAnimator>();
	}

	/// <summary>A launcher held at the carrier's chest, forward by the given distance.</summary>
	static ZomShotLauncher Launcher(GameObject carrier, float forward, GameObject smoke, ConstantForce rocket)
	{
		// Placed 1.5 up at the carrier's chest and forward along the local z axis; the muzzle sits
		// a further 0.3 ahead.
		GameObject l = Obj("RocketLauncher", carrier, 0, 1.5f, forward);
		var launcher = l.AddComponent<ZomShotLauncher>();
		launcher.smoke = smoke;
		launcher.smokePosition = Obj("muzzle", l, 0, 0, 0.3f).transform;
		launcher.rocketConstant = rocket;
		return launcher;
	}
}
