/*
 * Builds the scene that Engine.Load asks for, by hand, as a scene file would. The manager object
 * is reused when a previous load kept it. The sled with its tuning values, the UI, sprites,
 * camera, terrain, trees and track are made anew on each load. Last, every public GameObject, Text
 * or Image field of the sled that is still null gets a fresh UI object named after that field.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene, built as the scene file and its inspector would: the engine stand-in runs this
/// on every load. Art is left blank.
/// </summary>
public static class Scene
{

	public static void build(string name)
	{
		GameObject manager = GameObject.Find("FacebookAndPlayFabManager");
		// Reusing a kept manager carries its gameStarted and loggedIn across reloads instead of
		// making a second object of that name.
		if (!manager)
		{
			manager = new GameObject("FacebookAndPlayFabManager");
			manager.AddComponent<SampleScene>();
			manager.AddComponent<FacebookAndPlayFabManager>();
		}

		GameObject sledObject = new GameObject("sled");
		sled s = sledObject.AddComponent<sled>();
		sledObject.AddComponent<Rigidbody2D>();
		s.braap = sledObject.AddComponent<AudioSource>();
		s.multiplier = 2f;
		// The tests see Video and maxGasTime as the 300 that one fuel video adds and the 1800 that
		// a saved gasTimer of 5000 loads as.
		s.Video = 300f;
		s.maxGasTime = 1800f;
		s.forward = true;
		s.waterFactor = 0.5f;
		s.mirror = new AudioClip { name = "mirror" };
		s.snap = new AudioClip { name = "snap" };
		s.gunShot = new AudioClip { name = "gunShot" };
		s.bubbles = new AudioClip { name = "bubbles" };

		ui("score");
		ui("highScoreString");
		s.redAnimations = sprite("sledAnimationsRed");
		s.yelAnimations = sprite("sledAnimationsYellow");
		s.blueANimations = sprite("sledAnimationsBlue");
		s.superANimations = sprite("sledAnimationsSuper");

		s.cameraObject = new GameObject("Camera");
		s.cameraObject.transform.position = new Vector3(0f, 0f, -10f);
		s.cameraObject.AddComponent<CameraFollow>().target = sledObject.transform;
		s.fbManager = manager;
		s.FacebookAndPlayFabManager = manager;

		GameObject tree = new GameObject("tree");
		tree.AddComponent<startingObject>();
		// Inactive, so GameObject.Find("tree") returns a placed tree and the engine gives this
		// template no Awake, Start or Update; treesAndSnow only copies it.
		tree.SetActive(false);
		s.terrain = new GameObject("terrain");
		treesAndSnow terrain = s.terrain.AddComponent<treesAndSnow>();
		terrain.target = sledObject.transform;
		terrain.tree = tree;
		for (int i = 1; i <= 3; i++)
		{
			new GameObject("tree").AddComponent<startingObject>().transform.position = new Vector3(0f, 20f * i, 0f);
		}

		GameObject trackObject = new GameObject("track");
		trackObject.AddComponent<track>();
		trackObject.AddComponent<Rigidbody2D>();

		// Runs after the named assignments, so those keep their objects. Each remaining field gets
		// an object carrying both Image and Text, so either field type finds its component.
		foreach (FieldInfo field in typeof(sled).GetFields())
		{
			if (field.GetValue(s) != null) continue;
			if (field.FieldType == typeof(GameObject)) field.SetValue(s, ui(field.Name));
			else if (field.FieldType == typeof(Text)) field.SetValue(s, ui(field.Name).GetComponent<Text>());
			else if (field.FieldType == typeof(Image)) field.SetValue(s, ui(field.Name).GetComponent<Image>());
		}
		s.crashPopup.transform.position = new Vector3(0f, -1000f, 0f);
		s.settingsTarget.transform.position = new Vector3(1000f, 0f, 0f);
		s.customise.transform.position = new Vector3(-1000f, 0f, 0f);
	}

	static GameObject ui(string name)
	{
		GameObject o = new GameObject(name);
		o.AddComponent<Image>();
		o.AddComponent<Text>();
		return o;
	}

	static GameObject sprite(string name)
	{
		GameObject o = new GameObject(name);
		o.AddComponent<Animator>();
		o.AddComponent<SpriteRenderer>();
		return o;
	}
}
