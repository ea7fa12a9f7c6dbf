// FA ground side: land units, bombing, the AA radar, on-board guns, munitions, effects, and the
// flight loop scene.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GroundTests_FA
{
	// ---- FlightLoop_FA ----

	[Fact]
	public void FlightLoop_passes_its_five_points_in_order_and_pulls_the_camera_after_it()
	{
		SceneLoader.Load("FlightLoop_FA");
		Transform aircraft = GameObject.Find("GeneralFlight_FA").transform;
		Transform view = GameObject.Find("MainView_FA").transform;
		List<int> passed = new List<int>();
		float farthestView = 0f;
		for (int f = 0; f < 2600 && passed.Count < 6; f++)
		{
			Host.Run(1);
			for (int p = 0; p < 5; p++)
				if (Vector3.Distance(aircraft.position, Scenes_FA.LoopPoints[p]) < 25f && (passed.Count == 0 || passed[passed.Count - 1] != p + 1))
					passed.Add(p + 1);
			farthestView = Mathf.Max(farthestView, Vector3.Distance(view.position, aircraft.position));
			if (Vector3.Distance(view.position, aircraft.position) > 1f)
				Assert.True(Vector3.Angle(view.forward, aircraft.position - view.position) < 1f);
		}
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 1 }, passed);
		// Pulled back in once it drifts over 150 units away, to 150 units ahead of the aircraft.
		Assert.InRange(farthestView, 149f, 150.01f);
		Assert.Empty(Host.Errors);
	}
}
