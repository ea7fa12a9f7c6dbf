// FA scenes, ground side: the land units, munitions and effects that join the 'WingCommander_FA'
// scene, and the 'FlightLoop_FA' scene (one GeneralFlight_FA aircraft flying its five points).
using UnityEngine;

public static partial class Scenes_FA
{
	// ---- FlightLoop_FA ----

	public static readonly Vector3[] LoopPoints =
	{
		new Vector3(0f, 500f, 2500f),
		new Vector3(2500f, 650f, 4000f),
		new Vector3(4500f, 500f, 2000f),
		new Vector3(3000f, 400f, -1000f),
		new Vector3(500f, 450f, -1500f),
	};

	public static void FlightLoop()
	{
		GroundKit.MainView(new Vector3(0f, 560f, -300f));

		GameObject aircraft = new GameObject("GeneralFlight_FA");
		aircraft.transform.position = new Vector3(0f, 500f, 0f);
		GeneralFlight_FA flight = aircraft.AddComponent<GeneralFlight_FA>();
		flight.point_Left = GroundKit.Marker("point_Left", aircraft.transform, new Vector3(-5f, 0f, 0f));
		flight.point_Right = GroundKit.Marker("point_Right", aircraft.transform, new Vector3(5f, 0f, 0f));
		flight.point_Front = GroundKit.Marker("point_Front", aircraft.transform, new Vector3(0f, 0f, 5f));
		flight.point_Behind = GroundKit.Marker("point_Behind", aircraft.transform, new Vector3(0f, 0f, -5f));
		flight.point_Up = GroundKit.Marker("point_Up", aircraft.transform, new Vector3(0f, 5f, 0f));
		flight.point_Down = GroundKit.Marker("point_Down", aircraft.transform, new Vector3(0f, -5f, 0f));
		flight.point_FlightPoint1 = GroundKit.Marker("FlightPoint1", null, LoopPoints[0]);
		flight.point_FlightPoint2 = GroundKit.Marker("FlightPoint2", null, LoopPoints[1]);
		flight.point_FlightPoint3 = GroundKit.Marker("FlightPoint3", null, LoopPoints[2]);
		flight.point_FlightPoint4 = GroundKit.Marker("FlightPoint4", null, LoopPoints[3]);
		flight.point_FlightPoint5 = GroundKit.Marker("FlightPoint5", null, LoopPoints[4]);
		flight.signal_IsMain = 1;

		Transform view = GameObject.Find("MainView_FA").transform;
		SceneLoader.Report = () => "aircraft " + GroundKit.Fmt(aircraft.transform.position) + " view " + GroundKit.Fmt(view.position);
	}

	// Helpers of this file (kept apart from the aircraft side's own).
	static class GroundKit
	{
		// The main camera, named as the _FA scripts find it, with its view controller.
		internal static GameObject MainView(Vector3 position)
		{
			GameObject view = new GameObject("MainView_FA");
			view.tag = "MainCamera";
			view.transform.position = position;
			Camera camera = view.AddComponent<Camera>();
			camera.farClipPlane = 20000f;
			view.AddComponent<Ctrl_MainView_FA>();
			return view;
		}

		// An empty marker at a local position under parent (world position when parent is null).
		internal static Transform Marker(string name, Transform parent, Vector3 localPosition)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = localPosition;
			return go.transform;
		}

		internal static string Fmt(Vector3 v)
		{
			return "(" + v.x.ToString("F0") + ", " + v.y.ToString("F0") + ", " + v.z.ToString("F0") + ")";
		}
	}
}
