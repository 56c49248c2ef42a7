using UnityEngine;

/// <summary>
/// The five location scenes LevelPropArranger loads additively: each a root named as the
/// arranger finds it, holding the props that react to hits (sheep, a tree whose canopy lets a bird
/// fly, flags, hanging signs) and solid props tagged for LevelMaster's hit sounds. Props stand in
/// the location's own coordinates beside the shooting lane of every level that uses the location,
/// in reach of an arrow. Each root is built inactive and switched on last, as the scripts' OnEnable
/// reads fields wired here.
/// </summary>
public static class LocationScenes
{
	const string Wood = "playsSoundOnHit_Wood", Stone = "playsSoundOnHit_Stone", Water = "playsSoundOnHit_Water",
		Flesh = "playsSoundOnHit_Flesh", Target = "playsSoundOnHit_Target", BoardSwing = "playsSoundOnHit_BoardSwing";

	public static void Homestead()
	{
		Transform root = Root("loaded_location_homestead1");
		Sheep(root, "sheep1", -5f, 7f);
		Sheep(root, "sheep2", 6f, 10f);
		Tree(root, "tree1", -9f, 15f);
		Solid(root, "fence1", 9f, 2f, new Vector3(0.2f, 1.2f, 6f), Wood);
		Solid(root, "trough1", -7f, 0f, new Vector3(2f, 0.8f, 1f), Water);
		root.gameObject.SetActive(true);
	}

	public static void Field()
	{
		Transform root = Root("loaded_location_field1");
		Sheep(root, "sheep1", -7f, 14f);
		Sheep(root, "sheep2", 6f, 12f);
		Sheep(root, "sheep3", -6f, 3f);
		Tree(root, "tree1", 9f, 20f);
		Solid(root, "hayBaleTarget1", -8f, 17f, new Vector3(1.5f, 1.5f, 1f), Target);
		Solid(root, "pond1", 5f, 6f, new Vector3(4f, 0.2f, 4f), Water);
		root.gameObject.SetActive(true);
	}

	public static void Town()
	{
		Transform root = Root("loaded_location_town1");
		HangingSign(root, "hangingSign1", -10f, 15.5f);
		HangingSign(root, "hangingSign2", 3f, 22f);
		Flag(root, "flagPole1", -16f, 26f, 0f);
		Solid(root, "houseWall1", 6f, 12f, new Vector3(1f, 4f, 4f), Stone);
		Solid(root, "well1", -12f, 11f, new Vector3(2f, 1f, 2f), Stone);
		root.gameObject.SetActive(true);
	}

	public static void CastleOutside()
	{
		Transform root = Root("loaded_location_castle_outside1");
		Flag(root, "flagPole1", -22.3f, 87.6f, 45f);
		Flag(root, "flagPole2", -33.1f, 76.9f, 60f);
		Solid(root, "castleWall1", -21.3f, 94.9f, new Vector3(4f, 4f, 1f), Stone);
		Solid(root, "castleGate1", -42.1f, 82.8f, new Vector3(4f, 5f, 0.5f), Wood);
		Solid(root, "moat1", -23.1f, 76.6f, new Vector3(6f, 0.2f, 6f), Water);
		root.gameObject.SetActive(true);
	}

	public static void CastleInside()
	{
		Transform root = Root("loaded_location_castle_inside1");
		Flag(root, "bannerPole1", -14.5f, -61f, 0f);
		Flag(root, "bannerPole2", -14f, -48f, 180f);
		HangingSign(root, "hangingSign1", -5.5f, -63f);
		Solid(root, "hallWall1", -8f, -43f, new Vector3(4f, 4f, 1f), Stone);
		Solid(root, "table1", -2.5f, -64.5f, new Vector3(3f, 1f, 1.5f), Wood);
		root.gameObject.SetActive(true);
	}

	static Transform Root(string name)
	{
		GameObject root = Kit.Go(name);
		root.SetActive(false);
		return root.transform;
	}

	/// <summary>A prop standing on the ground at (x, z) with a box collider of that size.</summary>
	static GameObject Solid(Transform root, string name, float x, float z, Vector3 size, string tag)
	{
		GameObject go = Kit.Part(name, root, new Vector3(x, 0f, z), tag);
		Kit.Box(go, new Vector3(0f, size.y / 2f, 0f), size);
		return go;
	}

	/// <summary>A sheep (name contains "sheep": LevelMaster's camera follows it) that bleats and looks shocked when hit.</summary>
	static void Sheep(Transform root, string name, float x, float z)
	{
		GameObject sheep = Solid(root, name, x, z, new Vector3(0.8f, 1f, 1.3f), Flesh);
		sheep.AddComponent<Animator>();
		SheepController controller = sheep.AddComponent<SheepController>();
		controller.audioSource_Voice = sheep.AddComponent<AudioSource>();
		controller.audioSource_HitSound = Kit.Part(name + "_HitSound", sheep.transform, Vector3.zero).AddComponent<AudioSource>();
		MeshRenderer face = Kit.Mesh<MeshRenderer>(name + "_face", sheep.transform);
		face.transform.localPosition = new Vector3(0f, 0.8f, 0.6f);
		controller.face = face.gameObject;
		Kit.Placeholders(controller);
	}

	/// <summary>
	/// A tree whose canopy ("birds_fly_outoftree1", LevelMaster's special target) sends its bird
	/// flying when hit; the bird, perched on the canopy's front edge in reach of an arrow, falls
	/// when hit in flight, leaves at the sky trigger and lies still at the ground trigger.
	/// </summary>
	static void Tree(Transform root, string name, float x, float z)
	{
		Solid(root, name + "_trunk", x, z, new Vector3(0.6f, 4f, 0.6f), Wood);
		GameObject canopy = Kit.Part("birds_fly_outoftree1", root, new Vector3(x, 0f, z));
		Kit.Box(canopy, new Vector3(0f, 6f, 0f), new Vector3(5f, 4f, 5f));
		GameObject bird = Kit.Part(name + "_bird", root, new Vector3(x, 8.4f, z - 2.5f), Flesh);
		bird.AddComponent<Animator>();
		bird.AddComponent<SphereCollider>().radius = 0.3f;
		Rigidbody body = bird.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		bird.AddComponent<Reaction_BirdFlying>();
		canopy.AddComponent<Reaction_TreeCanopy>().birdToFly = bird;
		Kit.Box(Kit.Part("sky_trigger", root, new Vector3(x, 40f, z)), Vector3.zero, new Vector3(60f, 2f, 60f), true);
		Kit.Box(Kit.Part("ground_trigger", root, new Vector3(x, 0f, z)), new Vector3(0f, 0.25f, 0f), new Vector3(8f, 0.5f, 8f), true);
	}

	/// <summary>A pole with a flag ("special_flag", LevelMaster's special target) turned to the pole's angle; the flag flaps once when hit.</summary>
	static void Flag(Transform root, string name, float x, float z, float angle)
	{
		GameObject pole = Solid(root, name, x, z, new Vector3(0.15f, 6f, 0.15f), Wood);
		pole.AddComponent<FlagAngleSetter>().flagAngle = angle;
		GameObject flag = Kit.Part("special_flag", pole.transform, Vector3.zero);
		Kit.Box(flag, new Vector3(0.8f, 5.4f, 0f), new Vector3(1.5f, 1f, 0.05f));
		flag.AddComponent<FlagAngleGetter>();
		flag.AddComponent<Reaction_Flag>().animator = flag.AddComponent<Animator>();
	}

	/// <summary>A sign hanging from a post: the board sounds like a swinging board, and its "left" and "right" halves swing it that way.</summary>
	static void HangingSign(Transform root, string name, float x, float z)
	{
		GameObject sign = Solid(root, name, x, z, new Vector3(0.2f, 5f, 0.2f), Wood);
		Animator animator = sign.AddComponent<Animator>();
		GameObject board = Kit.Part(name + "_board", sign.transform, new Vector3(1f, 0f, 0f), BoardSwing);
		Kit.Box(board, new Vector3(0f, 3.8f, 0f), new Vector3(1.4f, 0.9f, 0.1f));
		foreach (string side in new[] { "left", "right" })
		{
			GameObject half = Kit.Part(side, sign.transform, new Vector3(side == "left" ? 0.65f : 1.35f, 0f, 0f));
			Kit.Box(half, new Vector3(0f, 3.8f, 0f), new Vector3(0.75f, 1.1f, 0.6f), true);
			half.AddComponent<Reaction_HangingSign>().animator = animator;
		}
	}
}
