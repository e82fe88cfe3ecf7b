// Host data: the GamePlay scene and the prefabs of the game itself (hero's axes, enemies, their projectiles,
// skills, coins, tutorials, pause and finish panels), as Unity's scene and asset files would hold them, with the
// Animator clips whose events call the scripts. No rule of the game lives here.
using System;
using UnityEngine;

/// <summary>
/// Register must run before Scene, because Scene hands the tower, spawner and pause button the
/// finish panel, enemy list and pause panel that Register leaves in these static fields.
/// </summary>
static class Gameplay
{
	/// <summary>
	/// SpawnerController draws only from the first min(stage, length) entries, so at stage 2 only
	/// enemy_small and enemy_small_bum appear, and later entries join as stages rise.
	/// </summary>
	static GameObject[] enemies;
	/// <summary>
	/// finish and pause are panels that Tower.finish_stage and Button_Pause instantiate at the
	/// origin; hp is copied into every enemy, so Register builds it first.
	/// </summary>
	static GameObject finish, pause, hp;

	// Lanes and field: enemies come from x 9 on y -3.2, -2.5 or -1.8 towards the tower at x -6.5.
	public static void Scene()
	{
		GameObject camera = Make.Camera();
		CameraShake shake = camera.AddComponent<CameraShake>();
		shake.bg_audio = camera.AddComponent<AudioSource>();
		// Land is 20 wide and 3 high around y -2.7, spanning y -4.2 to -1.2, so it covers all
		// three lanes.
		Trigger("Land", "Land", 0, -2.7f, 20, 3);
		Trigger("line", "line", 0, -4.8f, 24, 0.2f);
		// wall is a 10-high vertical strip at x 1; tutorial is a 4-high strip at x 2 centred on
		// the middle lane's height, -2.5.
		Trigger("wall", "wall", 1, 0, 0.2f, 10);
		Trigger("tutorial", "tutorial", 2, -2.5f, 0.2f, 4);

		Tower tower = Make.Add<Tower>("Tower", null, -6.5f, -1.5f, true, "Tower");
		// A 5 by 5 2D collider centred on the tower at (-6.5, -1.5).
		tower.gameObject.AddComponent<Collider2D>().size = new Vector2(5, 5);
		// The bar sits at local (0, 3), which is world y 1.5 above the tower.
		tower.heath = Make.Bar("heath", tower.gameObject, 0, 3);
		tower.finish = finish;
		// Battle sits at local (2, -1), which is world (-4.5, -2.5); its 1 by 3 collider reaches
		// from y -4 to -1 across all three lanes.
		Make.Obj("Battle", tower.gameObject, 2, -1, true, "Battle").AddComponent<Collider2D>().size = new Vector2(1, 3);

		Hero hero = Make.Add<Hero>("Hero", null, -6.5f, 2);
		// The play clip's events call AxeActive and AxeUnActive on the hero.
		hero.gameObject.AddComponent<Animator>().AddClip("play", 0.6f, 0.2f, "AxeActive", 0.5f, "AxeUnActive");
		hero.Axe = Make.Add<SpriteRenderer>("Axe", hero.gameObject, 0.4f, 0.3f).gameObject;
		hero.Shield = Make.Add<SpriteRenderer>("Shield", hero.gameObject, -0.3f, 0).gameObject;
		// Eight axe sprites and eight shield sprites are indexed from 0 but named from 1, so index
		// 0 is "riu 1" and "khien 1".
		hero._gAxes = Make.Array(8, i => Make.Picture("riu " + (i + 1)));
		hero._gShield = Make.Array(8, i => Make.Picture("khien " + (i + 1)));
		Make.Sprite("UI_Coin", null, "xu", -2, 4.2f);
		hero._tk2dTxtCoin = Make.Text("coin_txt", null, "0", -1.5f, 4.2f);
		hero._tk2dTxtJewel = Make.Text("jewel_txt", null, "0", 1.5f, 4.2f);
		// The loading container starts inactive, and its progress text reaches hero.progress
		// through the out parameter.
		hero.loading = Make.Loading(null, out hero.progress);

		SpawnerController spawner = Make.Add<SpawnerController>("Spawner", null, 9, 0);
		// The spawner sits at x 9, which is the x where SpawnerController creates every enemy.
		spawner.enemies = enemies;
		spawner.tower = tower;

		// Button_Pause is added after Make.Button, so its OnEnable finds the tk2dUIItem to
		// subscribe to.
		Make.Button("Button_Pause", null, 7.5f, 4.2f, "pause").gameObject.AddComponent<Button_Pause>().pause = pause;
		// The three launchers sit along y -4.2 at x -7.5, -5.5 and -3.5; only Ice and Fire get a
		// skill_name, which Button_Skill reads to pick its saved level and the prefab it drops.
		SkillButton<Button_Skill_Light>("Button_Skill_Light", -7.5f, "skill set");
		SkillButton<Button_Skill>("Button_Skill_Ice", -5.5f, "skill ice").skill_name = "Ice";
		SkillButton<Button_Skill>("Button_Skill_Fire", -3.5f, "skill fire").skill_name = "Fire";

		Scenes.SoundManager();
		Make.Add<Admob_Ads>("Admob_Ads");
	}

	// A skill launcher: its 3D collider, the skill it drags, a clipped delay sprite, two load sprites and a shadow.
	static T SkillButton<T>(string name, float x, string sprite) where T : Button_Skill_Light
	{
		T button = Make.Add<T>(name, null, x, -4.2f);
		// A 3D collider lets mouse events reach the launcher; Button_Skill drops nothing when the
		// release ray hits any such collider.
		button.gameObject.AddComponent<Collider>().size = new Vector3(1, 1, 1);
		// light_skill starts hidden; Button_Skill.OnMouseUp hides it again and takes the drop's x
		// and z from its position.
		button.light_skill = Make.Sprite("light_skill", button.gameObject, sprite, 0, 0, false).gameObject;
		button.skill_delay = Make.Add<tk2dClippedSprite>("skill_delay", button.gameObject).gameObject;
		// skill_load groups the two load sprites; Button_Skill.reload greys every child and
		// fetches a tk2dSprite from each, which load0 and load1 both have.
		button.skill_load = Make.Obj("skill_load", button.gameObject);
		Make.Sprite("load0", button.skill_load, "vong");
		Make.Sprite("load1", button.skill_load, "icon");
		button.shadow = Make.Sprite("shadow", button.gameObject, "bong").gameObject;
		return button;
	}

	/// <summary>
	/// Creates a tagged root object centred on (x, y) with a 2D collider of the given width and
	/// height.
	/// </summary>
	static GameObject Trigger(string name, string tag, float x, float y, float width, float height)
	{
		GameObject go = Make.Obj(name, null, x, y, true, tag);
		go.AddComponent<Collider2D>().size = new Vector2(width, height);
		return go;
	}

	/// <summary>
	/// Writes a public field by name through reflection and silently skips names the component's
	/// type lacks, so the shared enemy builder can set fields that only some enemy scripts declare.
	/// </summary>
	static void Set(Component target, string field, object value)
	{
		System.Reflection.FieldInfo f = target.GetType().GetField(field);
		if (f != null) f.SetValue(target, value);
	}

	// The prefabs, registered once at the start: those under Resources/ and those the scene points at.
	public static void Register()
	{
		// hp is built first, with a text mesh, because Enemy stores it in every enemy.
		hp = Engine.Prefab(Make.Add<hp>("hp").gameObject);
		hp.AddComponent<tk2dTextMesh>();
		// Registers AxeNormal with sprite "riu", and Axe1 to Axe8 with "riu 1" to "riu 8".
		Resources.Add("AxeNormal", Axe("AxeNormal", "riu"));
		for (int i = 1; i <= 8; i++) Resources.Add("Axe" + i, Axe("Axe" + i, "riu " + i));
		Coin coin = Make.Add<Coin>("Coin");
		coin.gameObject.AddComponent<tk2dSprite>().SetSprite("xu");
		Resources.Add("Coin", Engine.Prefab(coin.gameObject));
		// splash is registered under Resources and is also the splash the finish panel receives
		// below.
		GameObject splash = Engine.Prefab(Make.Sprite("splash", null, "splash").gameObject);
		Resources.Add("splash", splash);
		GameObject boom = Make.Add<explode>("explode").gameObject;
		Animated(boom, "no");
		Resources.Add("explode", Engine.Prefab(boom));
		Resources.Add("tutorial1", Tutorial("tutorial1"));
		Resources.Add("tutorial2", Tutorial("tutorial2"));

		// Light, Ice and Fire are registered under the names Button_Skill loads by skill_name;
		// each is an 8-high 2D collider strip tagged with its own name, 1 wide for Light and 1.5
		// for the others.
		Light light = Make.Add<Light>("Light", null, 0, 0, true, "Light");
		light.gameObject.AddComponent<Collider2D>().size = new Vector2(1, 8);
		light.animator = light.gameObject.AddComponent<tk2dSpriteAnimator>();
		light.animator.DefaultClip = new tk2dSpriteAnimationClip("set", 6, tk2dSpriteAnimationClip.WrapMode.Once);
		Resources.Add("Light", Engine.Prefab(light.gameObject));
		Ice ice = Make.Add<Ice>("Ice", null, 0, 0, true, "Ice");
		ice.gameObject.AddComponent<Collider2D>().size = new Vector2(1.5f, 8);
		ice.graphic = Make.Sprite("graphic", ice.gameObject, "bang").gameObject;
		Resources.Add("Ice", Engine.Prefab(ice.gameObject));
		Fire fire = Make.Add<Fire>("Fire", null, 0, 0, true, "Fire");
		fire.gameObject.AddComponent<Collider2D>().size = new Vector2(1.5f, 8);
		fire.fire_bum = Make.Sprite("fire_bum", fire.gameObject, "lua no", 0, 0, false).gameObject;
		fire.fire_graphic = Make.Sprite("fire_graphic", fire.gameObject, "lua").gameObject;
		Resources.Add("Fire", Engine.Prefab(fire.gameObject));

		// The seven enemy projectiles all share the skill_pig_blu script at speed 2 and differ
		// only in their name and sprite.
		foreach (string name in new[] { "skill_pig_blu", "skill_machine_small_blue", "skill_machine_small_orange", "skill_ghost", "skill_pig_green", "skill_pig_king_large", "skill_pig_king_small" })
			Resources.Add(name, Projectile(name));
		skill_bird bird = Make.Add<skill_bird>("skill_bird");
		// The egg uses a 0.3 collider on a body with gravity scale 0, so physics does not pull it
		// down.
		bird.gameObject.AddComponent<Collider2D>().size = new Vector2(0.3f, 0.3f);
		bird.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
		Make.Sprite("graphic", bird.gameObject, "trung");
		Resources.Add("skill_bird", Engine.Prefab(bird.gameObject));
		skill_pig_king2 king2 = Make.Add<skill_pig_king2>("skill_pig_king_large2");
		king2.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		Animated(king2.gameObject, "ban").DefaultClip = new tk2dSpriteAnimationClip("ban", 10, tk2dSpriteAnimationClip.WrapMode.Once, 6);
		// The lazer child sits at local x -6 with a 12-wide collider, so it spans from the king's
		// own x to 12 units to its left; it starts hidden.
		king2.lazer = Make.Obj("lazer", king2.gameObject, -6, 0, false);
		king2.lazer.AddComponent<Collider2D>().size = new Vector2(12, 0.4f);
		Animated(king2.lazer, "lazer");
		Resources.Add("skill_pig_king_large2", Engine.Prefab(king2.gameObject));

		// These are built last because they use splash and hp from above.
		finish = Finish(splash);
		pause = Pause();
		// Position in this array is the spawn index: 0 enemy_small, 1 enemy_small_bum, 2
		// enemy_pig_brown, 3 enemy_fly, and so on up to 14 enemy_pig_king; SpawnEnemy0 and
		// SpawnEnemy1 refer to indices 0 and 1.
		enemies = new[] { Small(), SmallBum(), Brown(), Fly(), Bird(), PingPong(), Ghost(), Machine<enemy_machine_blue>("enemy_machine_blue", "Pig_Machine_Blue"),
			Machine<enemy_machine_orange>("enemy_machine_orange", "Pig_Machine_Orange"), Green(), Blu(), King<enemy_pig_king_small>("enemy_pig_king_small", "pig_king_small"),
			Machine<enemy_pig_machine_3>("enemy_pig_machine_3", "machine_pig_3"), Machine<enemy_pig_machine_4>("enemy_pig_machine_4", "machine_pig_4"), King<enemy_pig_king>("enemy_pig_king", "Pig_King") };
	}

	static GameObject Axe(string name, string sprite)
	{
		// Both the root and its graphic carry tag Axe1, but the 0.8 collider is on the graphic
		// while the Rigidbody2D is on the root, so contacts come from the child.
		Axe axe = Make.Add<Axe>(name, null, 0, 0, true, "Axe1");
		axe.gameObject.AddComponent<Rigidbody2D>();
		axe.graphic = Make.Sprite("graphic", axe.gameObject, sprite).gameObject;
		axe.graphic.tag = "Axe1";
		axe.graphic.AddComponent<Collider2D>().size = new Vector2(0.8f, 0.8f);
		axe.graphic.AddComponent<Animator>();
		axe.dat = Make.Sprite("dat", axe.gameObject, "dat", 0, -0.2f, false).gameObject;
		return Engine.Prefab(axe.gameObject);
	}

	// A tk2d animator whose default clip plays once on start.
	static tk2dSpriteAnimator Animated(GameObject go, string clip)
	{
		tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
		animator.DefaultClip = new tk2dSpriteAnimationClip(clip, 6, tk2dSpriteAnimationClip.WrapMode.Once);
		// The sprite starts on the frame with the same name as the clip.
		go.AddComponent<tk2dSprite>().SetSprite(clip);
		return animator;
	}

	static GameObject Tutorial(string key)
	{
		Tutorial tutorial = Make.Add<Tutorial>(key);
		tutorial.key = key;
		tutorial.gameObject.AddComponent<Collider>().size = new Vector3(20, 12, 1);
		// "tutorial1".Substring(8) is "1", so the two tutorials get the sprites "huong dan 1" and
		// "huong dan 2".
		tutorial.gameObject.AddComponent<tk2dSprite>().SetSprite("huong dan " + key.Substring(8));
		return Engine.Prefab(tutorial.gameObject);
	}

	static GameObject Projectile(string name)
	{
		skill_pig_blu skill = Make.Add<skill_pig_blu>(name);
		skill.speed = 2;
		skill.gameObject.AddComponent<Collider2D>().size = new Vector2(0.3f, 0.3f);
		skill.gameObject.AddComponent<tk2dSprite>().SetSprite(name);
		tk2dSpriteAnimator animator = skill.gameObject.AddComponent<tk2dSpriteAnimator>();
		// The four explode clips have a fixed order: 0 explode_skill, 1 explode_pig_king, and 2
		// and 3 the blue and orange machine ones.
		animator.clips = Make.Array(4, i => new tk2dSpriteAnimationClip(new[] { "explode_skill", "explode_pig_king", "explode_machine_small_blue", "explode_machine_small_orange" }[i], 6, tk2dSpriteAnimationClip.WrapMode.Once));
		return Engine.Prefab(skill.gameObject);
	}

	static GameObject Finish(GameObject splash)
	{
		// The panel sits at (0, -0.5); its three inactive buttons line up along y -2 as Back, Menu
		// and Replay from left to right.
		FinishStageController panel = Make.Add<FinishStageController>("FinishStage", null, 0, -0.5f);
		panel.splash = splash;
		panel.txt_coin = Make.Text("txt_coin", panel.gameObject, "0", -1, 0);
		panel.txt_jewel = Make.Text("txt_jewel", panel.gameObject, "0", 1, 0);
		panel.tk2dReplay = Make.Button("tk2dReplay", panel.gameObject, 2, -2, null, false).gameObject;
		panel.tk2dMenu = Make.Button("tk2dMenu", panel.gameObject, 0, -2, null, false).gameObject;
		panel.tk2dBack = Make.Button("tk2dBack", panel.gameObject, -2, -2, null, false).gameObject;
		// The star row and its three "sao" sprites, at x -1, 0 and 1, all start hidden.
		panel.star = Make.Obj("star", panel.gameObject, 0, 1.5f, false);
		panel.oneStar = Make.Sprite("oneStar", panel.star, "sao", -1, 0, false).gameObject;
		panel.twoStar = Make.Sprite("twoStar", panel.star, "sao", 0, 0, false).gameObject;
		panel.threeStar = Make.Sprite("threeStar", panel.star, "sao", 1, 0, false).gameObject;
		return Engine.Prefab(panel.gameObject);
	}

	static GameObject Pause()
	{
		PauseController panel = Make.Add<PauseController>("pause");
		panel.back = Make.Button("back", panel.gameObject, -1.5f, 0).gameObject;
		panel.resume = Make.Button("resume", panel.gameObject, 0, 0).gameObject;
		panel.sound = Make.Button("sound", panel.gameObject, 1.5f, 0, "mussic on").gameObject;
		return Engine.Prefab(panel.gameObject);
	}

	// An enemy: its collider and tag, a kinematic body, its Animator, the live and die graphics, the point its
	// projectiles leave from and its health bar, wired by field name as the Inspector would.
	static T Enemy<T>(string name, string tag, GameObject parent = null) where T : Component
	{
		T enemy = Make.Add<T>(name, parent, 0, 0, true, tag);
		GameObject go = enemy.gameObject;
		go.AddComponent<Collider2D>().size = new Vector2(0.8f, 0.8f);
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		// live holds one body sprite named after the enemy, and bodys is a one-element array
		// holding that same body.
		GameObject live = Make.Obj("live", go);
		SpriteRenderer body = Make.Add<SpriteRenderer>("body", live);
		body.sprite = Make.Picture(name);
		Set(enemy, "live", live);
		Set(enemy, "bodys", new[] { body.gameObject });
		// die shows the sprite "name die" and starts hidden, as does skill, the point at (-0.5,
		// 0.3) that projectiles leave from.
		Set(enemy, "die", Make.Sprite("die", go, name + " die", 0, 0, false).gameObject);
		Set(enemy, "skill", Make.Obj("skill", go, -0.5f, 0.3f, false));
		Set(enemy, "heath", Make.Bar("heath", go, 0, 0.7f));
		Set(enemy, "hp", hp);
		// Every enemy starts with _speed (-1, 0, 0) unless the caller changes it, as Fly does with
		// -1.5.
		Set(enemy, "_speed", new Vector3(-1, 0, 0));
		return enemy;
	}

	/// <summary>
	/// Reuses an Animator already on the enemy, so several AddClip calls, as in Bird and Machine,
	/// collect on a single Animator.
	/// </summary>
	static Animator Clips(Component enemy) { return enemy.GetComponent<Animator>() ?? enemy.gameObject.AddComponent<Animator>(); }

	static GameObject Small()
	{
		enemy_small small = Enemy<enemy_small>("enemy_small", "Pig_Small");
		Clips(small).AddClip("attack", 1, 0.5f, "skill_pig_small_active", 0.8f, "skill_pig_small_unactive");
		return Engine.Prefab(small.gameObject);
	}

	static GameObject SmallBum()
	{
		enemy_small_bum bum = Enemy<enemy_small_bum>("enemy_small_bum", "Pig_Small_Bum");
		Clips(bum).AddClip("attack", 1, 0.5f, "skill_pig_small_active", 0.8f, "skill_pig_small_unactive");
		return Engine.Prefab(bum.gameObject);
	}

	static GameObject Brown()
	{
		enemy_pig_brown brown = Enemy<enemy_pig_brown>("enemy_pig_brown", "Pig_Brown");
		Clips(brown).AddClip("attack", 1, 0.5f, "skill_pig_brown_active", 0.8f, "skill_pig_brown_unactive");
		return Engine.Prefab(brown.gameObject);
	}

	static GameObject Green()
	{
		enemy_pig_green green = Enemy<enemy_pig_green>("enemy_pig_green", "Pig_Green");
		// Green's attack clip fires only an active event, while the others also fire an unactive
		// one.
		Clips(green).AddClip("attack", 1.5f, 0.7f, "skill_pig_green_active");
		return Engine.Prefab(green.gameObject);
	}

	static GameObject Blu()
	{
		enemy_pig_blu blu = Enemy<enemy_pig_blu>("enemy_pig_blu", "Pig_Blu");
		Clips(blu).AddClip("attack", 2, 1, "skill_pig_blue_active", 1.5f, "skill_pig_brown_unactive");
		return Engine.Prefab(blu.gameObject);
	}

	static GameObject Fly()
	{
		enemy_fly fly = Enemy<enemy_fly>("enemy_fly", "Pig_Fly");
		fly._speed = new Vector3(-1.5f, 0, 0);
		// live's first child is the body sprite that Enemy made, so body and bodys[0] are the same
		// object.
		fly.body = fly.live.transform.GetChild(0).gameObject;
		fly.die1 = Make.Sprite("die1", fly.gameObject, "no", 0, 0, false).gameObject;
		fly.die2 = Make.Sprite("die2", fly.gameObject, "roi", 0, 0, false).gameObject;
		return Engine.Prefab(fly.gameObject);
	}

	// The bird flies as its root (the body that falls once killed); its script, collider and clips are on a child.
	static GameObject Bird()
	{
		// The root becomes the prefab, so the spawner instantiates the root.
		GameObject root = Make.Obj("enemy_bird");
		root.AddComponent<Rigidbody2D>().isKinematic = true;
		// The script sits on a child named bird, and its bird field points back at the root.
		enemy_bird bird = Enemy<enemy_bird>("bird", "bird", root);
		bird.bird = root;
		// There are two clips: an unnamed one whose event is skill_bird_active, and die, whose
		// event is destroy.
		Clips(bird).AddClip("", 1.5f, 0.8f, "skill_bird_active");
		Clips(bird).AddClip("die", 0.5f, 0.5f, "destroy");
		return Engine.Prefab(root);
	}

	static GameObject PingPong()
	{
		enemy_pingpong pingpong = Enemy<enemy_pingpong>("enemy_pingpong", "Pig_PingPong");
		pingpong.hit = Make.Sprite("hit", pingpong.gameObject, "hit", 0, 0, false).gameObject;
		return Engine.Prefab(pingpong.gameObject);
	}

	static GameObject Ghost()
	{
		enemy_ghost ghost = Enemy<enemy_ghost>("enemy_ghost", "Ghost");
		// The ghost child carries its own Animator and active_skill, which points back at the
		// enemy and at a second skill point that, unlike Enemy's, starts visible.
		ghost.ghost = Make.Obj("ghost", ghost.gameObject);
		ghost.ghost.AddComponent<Animator>().AddClip("", 2, 1, "skill_ghost_active");
		active_skill skill = ghost.ghost.AddComponent<active_skill>();
		skill.ghost = ghost;
		skill.skill = Make.Obj("skill", ghost.gameObject, -0.5f, 0.3f);
		return Engine.Prefab(ghost.gameObject);
	}

	static GameObject Machine<T>(string name, string tag) where T : Component
	{
		T machine = Enemy<T>(name, tag);
		// Picks the attack event by name suffix: enemy_pig_machine_3 gets skill_machine_3_active,
		// enemy_pig_machine_4 gets skill_machine_4_active, and the blue and orange machines both
		// get skill_machine_blue_active.
		string fire = name.EndsWith("3") ? "skill_machine_3_active" : name.EndsWith("4") ? "skill_machine_4_active" : "skill_machine_blue_active";
		Clips(machine).AddClip("run", 1);
		Clips(machine).AddClip("attack", 1.5f, 0.7f, fire);
		Clips(machine).AddClip("die", 0.5f, 0.5f, "destroy");
		// machine_3 and machine_4 both point at the enemy itself; Set skips whichever of them the
		// script lacks.
		Set(machine, "machine_3", machine.gameObject);
		Set(machine, "machine_4", machine.gameObject);
		// heath_bar receives the GameObject of the bar that Enemy put in heath, read back by field
		// name.
		Set(machine, "heath_bar", ((Component)typeof(T).GetField("heath").GetValue(machine)).gameObject);
		return Engine.Prefab(machine.gameObject);
	}

	// The kings walk as their root, which holds destroy_king and goes when their fade is complete.
	static GameObject King<T>(string name, string tag) where T : Component
	{
		// The root carries destroy_king and becomes the prefab; the script sits on a child named
		// pig_king, and its king field points at the root.
		GameObject root = Make.Obj(name);
		root.AddComponent<destroy_king>();
		T king = Enemy<T>("pig_king", tag, root);
		Set(king, "king", root);
		Set(king, "id", 1);
		Clips(king).AddClip("attack", 2, 1, "skill_pig_king_active");
		return Engine.Prefab(root);
	}
}
