/*
 * Boots the race scene through the test host and checks it frame by frame. It covers AI riders
 * following their lanes and counting laps, braking and lane changes, speed caps set by bends and
 * difficulty, and resets of stuck or fallen bikes. It also covers the waypoint file reader,
 * minimap markers, tilt steering, the rider's crash and reset, and two props. Each test starts the
 * scene fresh with TestHost.Boot, moves it on with Run commands or RunUntil, and reads state back
 * through GameController, SceneLoader.aiMoto and the components on each bike.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>The race scene as the host builds it: computer riders, minimap, tilt, rider and props.</summary>
public class RaceTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so these static settings go back to their
	/// defaults before each Boot; a test that needs another track, level, colour or control mode
	/// sets it after this and before booting.
	/// </summary>
	public RaceTests()
	{
		GlobalData.currentTrackID = 0;
		GlobalData.currentLevel = new LevelStruct();
		GlobalData.currentColorIndex = -1;
		GlobalData.isGravityControl = true;
		GameController.debugMode = true;
	}

	/// <summary>
	/// Slots index SceneLoader.aiMoto, which holds all six bikes including the player's, as the
	/// loops over 0 to 5 that skip or include playerLoadID show.
	/// </summary>
	static MotorController Moto(int slot) { return SceneLoader.aiMoto[slot].GetComponent<MotorController>(); }
	/// <summary>
	/// Can return null for a slot without an AIControl, which Park checks before disabling it.
	/// </summary>
	static AIControl Ai(int slot) { return SceneLoader.aiMoto[slot].GetComponent<AIControl>(); }

	/// <summary>
	/// Steps one engine frame at a time until done holds or maxFrames frames have run, then fails
	/// the test if done still does not hold.
	/// </summary>
	static void RunUntil(Func<bool> done, int maxFrames)
	{
		for (int i = 0; i < maxFrames && !done(); i++) Engine.Frame();
		Assert.True(done());
	}

	/// <summary>Stops a bike at pos, facing like the other bike, so that it stands in the way.</summary>
	static void Park(int slot, Vector3 pos, Transform like)
	{
		// Disabling the motor and its AI stops the bike driving itself, and zeroing the velocity
		// keeps physics from carrying it off the spot it is set to.
		Moto(slot).enabled = false;
		if (Ai(slot) != null) Ai(slot).enabled = false;
		Moto(slot).rigidbody.velocity = Vector3.zero;
		Moto(slot).transform.position = pos;
		Moto(slot).transform.rotation = like.rotation;
	}

	/// <summary>
	/// True when none of five waypoints, from one before the current target to three after it, is a
	/// bend. Adding n before the modulo keeps the index non-negative: with n 37, cursor 0 and i -1
	/// it reads index 36.
	/// </summary>
	static bool OnStraight(MotorController m)
	{
		int n = m.wayPointsCount;
		for (int i = -1; i <= 3; i++)
			if (m.isBendRoad[(m.currentTargetCursor + i + n) % n]) return false;
		return true;
	}

	/// <summary>
	/// Compares by distance between the points rather than per component.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void AiBikesRideTheirLanesRoundTheLoopAndCountLaps()
	{
		TestHost.Boot("Race");
		// With the player's bike disabled, only the computer riders move.
		GameController.instance.playerMoto.enabled = false;
		TestHost.Run("frames 250");
		for (int i = 0; i < 6; i++)
			if (i != GameController.instance.playerLoadID) Assert.True(Moto(i).currentTargetCursor >= 3);
		// Allows up to 1200 frames for bike 0 to finish its first lap.
		RunUntil(() => Moto(0).laps == 1, 1200);
		MotorController m = Moto(0);
		// Pass points are measured in waypoints, so just after lap one bike 0 lies between the
		// waypoint count and one more.
		Assert.InRange(GameController.instance.getAIPassePoint(0), m.wayPointsCount, m.wayPointsCount + 1);
		// The previous and current cursors are consecutive here, not split across the end and
		// start of the list.
		Assert.Equal(m.previousTargetCursor + 1, m.currentTargetCursor);
		// The bike is back near the start, where the first middle waypoint lies at z -12.
		Assert.InRange(m.transform.position.z, -12, 15);
	}

	[Fact]
	public void AiSlowsInABend()
	{
		TestHost.Boot("Race");
		GameController.instance.playerMoto.enabled = false;
		AIControl ai = Ai(1);
		// With speedChange off, the 200 cap set next is left alone on the straight, as the check
		// after the run-up confirms.
		ai.speedChange = false;
		Moto(1).currentMaxSpeed = 200;
		RunUntil(() => Moto(1).speed > 170, 400);
		Assert.Equal(200, Moto(1).currentMaxSpeed);
		// Waits until the waypoint just passed is marked a bend, then gives the bend cap 60 frames
		// to take effect.
		RunUntil(() => Moto(1).isBendRoad[Moto(1).previousTargetCursor], 400);
		TestHost.Run("frames 60");
		// In the bend the cap drops from 200 to 160, and the speed falls to within about 10 of it.
		Assert.Equal(160, Moto(1).currentMaxSpeed);
		Assert.InRange(Moto(1).speed, 150, 161);
	}

	[Fact]
	public void PastTheLaunchWindowAiBrakesAndChangesLaneForABikeAhead()
	{
		TestHost.Boot("Race");
		Transform rider = Moto(1).transform;
		TestHost.Run("frames 100");
		// Parks bike 0 eight units straight ahead of rider 1. This early in the race rider 1
		// neither brakes nor leaves the middle lane.
		Park(0, rider.position + rider.forward * 8, rider);
		TestHost.Run("frames 1");
		Assert.Equal(CurrentRoad.Mid, Ai(1).currentRoad);
		Assert.False(Ai(1).isBrake);

		// Waits until game time passes 10.5 s with both riders on a straight, so a bend cannot be
		// the reason for a lane change or braking.
		RunUntil(() => Time.time > 10.5f && OnStraight(Moto(1)) && OnStraight(Moto(5)), 600);
		CurrentRoad lane = Ai(1).currentRoad;
		Park(0, rider.position + rider.forward * 8, rider);
		TestHost.Run("frames 1");
		// Past that time, the same block makes rider 1 change lane and brake.
		Assert.NotEqual(lane, Ai(1).currentRoad);
		Assert.True(Ai(1).isBrake);

		// With the other lanes taken the rider keeps its lane and brakes.
		Transform other = Moto(5).transform;
		AIControl ai = Ai(5);
		MotorController m = Moto(5);
		// Bike 4 blocks rider 5's own lane. Bikes 0 and 2 fill the other two lanes halfway between
		// rider 5's last and next waypoints, and k reaches exactly 2 because one of the three
		// lanes is skipped.
		Park(4, other.position + other.forward * 8, other);
		int[] spare = { 0, 2 };
		int k = 0;
		foreach (CurrentRoad road in new[] { CurrentRoad.Left, CurrentRoad.Mid, CurrentRoad.Right })
		{
			Vector3[] points = road == CurrentRoad.Left ? m.lWayPoints : road == CurrentRoad.Mid ? m.mWayPoints : m.rWayPoints;
			if (road != ai.currentRoad)
				Park(spare[k++], Vector3.Lerp(points[m.previousTargetCursor], points[m.currentTargetCursor], 0.5f), other);
		}
		lane = ai.currentRoad;
		TestHost.Run("frames 1");
		Assert.Equal(lane, ai.currentRoad);
		Assert.True(ai.isBrake);
	}

	[Theory]
	[InlineData(1, 160)]
	[InlineData(3, 200)]
	public void AiTopSpeedFollowsItsGapToThePlayerByDifficulty(int difficulty, float aheadSpeed)
	{
		// Level 5 carries the difficulty that GameController takes on, as the next assert checks.
		GlobalData.currentLevel = new LevelStruct { levelID = 5, difficulty = difficulty };
		TestHost.Boot("Race");
		Assert.Equal(difficulty, GameController.instance.difficulty);
		TestHost.Run("frames 5");
		// Slot 0 starts a row ahead of the player's slot 4: 0.3 waypoints.
		Assert.InRange(GameController.instance.getAIPassePoint(0) - GameController.instance.getAIPassePoint(4), 0.2f, 0.4f);
		// Bike 0 is ahead of the player, so its cap is 160 at difficulty 1 and 200 at difficulty
		// 3. Once the player is given a lap, bike 0 is behind and gets 240 at either difficulty.
		Assert.Equal(aheadSpeed, Moto(0).currentMaxSpeed, 3);
		GameController.instance.playerMoto.laps = 1;
		TestHost.Run("frames 1");
		Assert.Equal(240, Moto(0).currentMaxSpeed, 3);
	}

	[Fact]
	public void StuckOrFallenBikeIsPutBack()
	{
		TestHost.Boot("Race");
		TestHost.Run("frames 100");
		MotorController m = Moto(0);
		m.enabled = false;
		m.rigidbody.velocity = Vector3.zero;
		// Freezes bike 0 three units to the side. Within 55 frames it is put back at x -4 and
		// height 0.1, facing its current left-lane waypoint, with its body shown.
		m.transform.position += new Vector3(3, 0, 0);
		TestHost.Run("frames 55");
		Vector3 target = m.lWayPoints[m.currentTargetCursor];
		Assert.Equal(-4, m.transform.position.x, 1);
		Assert.Equal(0.1f, m.transform.position.y, 3);
		Near((target - m.transform.position).normalized, m.transform.forward, 0.02f);
		Assert.True(m.transform.Find("Body").renderer.enabled);

		Transform fallen = Moto(1).transform;
		// A bike far below the track is moved to (0, 0.2, 0) with no rotation on the very next
		// frame.
		fallen.position = new Vector3(50, -2000, 50);
		TestHost.Run("frames 1");
		Near(new Vector3(0, 0.2f, 0), fallen.position, 0.05f);
		Near(Vector3.zero, fallen.eulerAngles);
	}

	[Fact]
	public void AiResetPutsTheRiderBackOnItsGridSlotAndLane()
	{
		TestHost.Boot("Race");
		TestHost.Run("frames 600");
		AIControl ai = Ai(3);
		// After 600 frames no setCanBrake call is still pending; reset schedules one again.
		Assert.False(ai.IsInvoking("setCanBrake"));
		ai.currentRoad = CurrentRoad.Right;
		// Reset puts rider 3 back on its grid slot (-4, 0.1, -8), facing straight, in the left
		// lane, with the right lane set just before discarded and steer at 0.
		ai.reset();
		Near(new Vector3(-4, 0.1f, -8), ai.transform.position);
		Near(Vector3.zero, ai.transform.eulerAngles);
		Assert.Equal(CurrentRoad.Left, ai.currentRoad);
		Assert.Equal(0, ai.steer);
		Assert.True(ai.IsInvoking("setCanBrake"));
	}

	[Fact]
	public void WayPointReaderReadsPointsSpeedsCountAndLength()
	{
		// The files' decimal points read the same on a device whose numbers take a decimal comma.
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo before = CultureInfo.CurrentCulture;
		// Under a culture with a decimal comma, a culture-dependent parse would misread 120.5. The
		// finally restores the culture for the other tests.
		CultureInfo.CurrentCulture = comma;
		try
		{
			Assert.Equal(37, AIWayPointReader.getWayPointsCount("track0_m"));
			Vector3[] points = AIWayPointReader.getWayPoints("track0_m");
			Near(new Vector3(0, 0, -12), points[0]);
			Near(new Vector3(3.5f, 0, 119), points[6]);
			Near(new Vector3(4, 0, 10), AIWayPointReader.getWayPoints("track0_r")[1]);
			float[] speeds = AIWayPointReader.getMaxSpeed("track0_m");
			Assert.Equal(37, speeds.Length);
			// A zero speed entry is read as 0 and keeps its place, so index 6 still holds 120.5.
			Assert.Equal(0, speeds[5]);
			Assert.Equal(120.5f, speeds[6]);
			// Two 200 m straights and two half circles of radius 60, as chords: about 775 m.
			Assert.InRange(AIWayPointReader.getRoadLength("track0_m"), 770, 780);
		}
		finally
		{
			CultureInfo.CurrentCulture = before;
		}
	}

	[Fact]
	public void MapMarkersFollowTheBikesThePlayersFirstKnockedOutHidden()
	{
		// On track 2 the player takes slot 5, whose marker is named Marker0.
		GlobalData.currentTrackID = 2;
		TestHost.Boot("Race");
		Assert.Equal(5, GameController.instance.playerLoadID);
		TestHost.Run("frames 200");
		Transform[] markers = GameController.instance.miniPoint;
		Assert.Equal("Marker0", markers[5].name);
		for (int i = 0; i < 6; i++)
		{
			Vector3 p = SceneLoader.aiMoto[i].transform.position;
			// A marker sits at (1000 + x / 10, 100, 1000 + z / 10): a bike at x 40, z -20 has its
			// marker at (1004, 100, 998).
			Near(new Vector3(1000 + p.x / 10, 100, 1000 + p.z / 10), markers[i].position);
		}

		// A knocked-out bike's marker is hidden within 20 frames. MiniMap.reset shows it again at
		// once, at its bike's scaled position.
		GameController.instance.hasKnockOut[2] = true;
		TestHost.Run("frames 20");
		Assert.False(markers[2].gameObject.active);
		GameController.instance.hasKnockOut[2] = false;
		MiniMap.instance.reset();
		Assert.True(markers[2].gameObject.active);
		Vector3 q = SceneLoader.aiMoto[2].transform.position;
		Near(new Vector3(1000 + q.x / 10, 100, 1000 + q.z / 10), markers[2].position);
	}

	[Fact]
	public void TiltSteersThePlayersBikeClampedAtOne()
	{
		TestHost.Boot("Race");
		Transform bike = GameController.instance.playerMoto.transform;
		TestHost.Run("frames 50", "tilt 0.5", "frames 1");
		// A tilt of 0.5 gives an input ratio of 0.7, not 0.5, and a positive ratio turns the bike
		// so that its heading grows.
		Assert.Equal(0.7f, GravityControl.instance.inputRatio, 4);
		float heading = bike.eulerAngles.y;
		TestHost.Run("frames 10");
		Assert.True(bike.eulerAngles.y > heading);

		// Full lock turns 30 * 3 = 90 degrees a second; -2 tilt is held to it.
		TestHost.Run("tilt -2", "frames 1");
		Assert.Equal(-1, GravityControl.instance.inputRatio);
		heading = bike.eulerAngles.y;
		TestHost.Run("frames 50");
		// Fifty frames at full lock turn the bike 90 degrees, so 50 frames make one second here.
		Assert.Equal(-90, Mathf.DeltaAngle(heading, bike.eulerAngles.y), 0);

		// With tilt control off, the -2 tilt still set no longer turns the bike.
		GlobalData.isGravityControl = false;
		heading = bike.eulerAngles.y;
		TestHost.Run("frames 10");
		Assert.Equal(heading, bike.eulerAngles.y, 3);
	}

	[Fact]
	public void RiderTakesItsColourCrashesOffTheBikeAndIsReset()
	{
		GlobalData.currentColorIndex = 2;
		TestHost.Boot("Race");
		TestHost.Run("frames 10");
		PlayerControl rider = GameObject.Find("Rider").GetComponent<PlayerControl>();
		Transform bike = GameController.instance.playerMoto.transform;
		// Colour index 2 selects the third texture in allRoleTex for the rider's mesh.
		Assert.Same(VersionMgr.instance.allRoleTex[2], rider.playerMesh.renderer.material.mainTexture);
		Assert.False(rider.bonesRoot.gameObject.active);

		// The strike frees the rider from the bike, shows the bones and moves the mesh to layer 0.
		// Ten frames later the bones root has moved 8 units along z.
		rider.crashStrike(new Vector3(0, 0, 1));
		Assert.Null(rider.transform.parent);
		Assert.True(rider.bonesRoot.gameObject.active);
		Assert.Equal(0, rider.playerMesh.gameObject.layer);
		TestHost.Run("frames 10");
		Assert.Equal(8, rider.bonesRoot.localPosition.z, 1);

		// Reset undoes the crash: the rider is parented back to the bike at (0, 1, -0.2), the
		// bones are hidden, and the mesh returns to the PlayerMoto layer.
		rider.reset();
		Assert.Same(bike, rider.transform.parent);
		Near(new Vector3(0, 1, -0.2f), rider.transform.localPosition);
		Near(Vector3.zero, rider.bonesRoot.localPosition);
		Assert.False(rider.bonesRoot.gameObject.active);
		Assert.Equal(LayerMask.NameToLayer("PlayerMoto"), rider.playerMesh.gameObject.layer);
	}

	[Fact]
	public void RearWheelFacesAwayFromItsTarget()
	{
		TestHost.Boot("Race");
		RearFollowWheel wheel = GameObject.Find("RearWheel").GetComponent<RearFollowWheel>();
		// Raising the target 0.3 units makes the wheel's forward axis point from the target toward
		// the wheel after one frame.
		wheel.target.localPosition += new Vector3(0, 0.3f, 0);
		TestHost.Run("frames 1");
		Vector3 away = (wheel.transform.localPosition - wheel.target.localPosition).normalized;
		Near(away, wheel.transform.localRotation * Vector3.forward);
	}

	[Fact]
	public void ArrowTextureScrollsTenUvsASecond()
	{
		TestHost.Boot("Race");
		Material m = GameObject.Find("Arrow").renderer.sharedMaterial;
		float x = m.mainTextureOffset.x;
		TestHost.Run("frames 50");
		// The offset falls by 10 in 50 frames, which is ten a second.
		Assert.Equal(x - 10, m.mainTextureOffset.x, 3);
	}
}
