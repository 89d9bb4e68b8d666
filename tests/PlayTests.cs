/*
 * Tests the game's behaviours in a simulated engine. Each test builds objects through the GameTest
 * helpers, drives input or contacts, advances frames, and then checks positions, velocities, flags
 * and active states. Timing checks treat one frame as a 0.02 s step, so 50 frames are one second.
 * Several tests set static Constants fields, and any later read of those fields sees the new
 * value. Vector checks compare Vector3.ToString output, which rounds to two decimals, so they only
 * hold to that precision.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Rolling, springs, hazards, traps, spinners, keys, the magic door and the camera fit.</summary>
public class PlayTests : GameTest
{
	[Fact]
	public void ArrowAxesPushTheBallAndTheShadowFollows ()
	{
		PlayerController ball = Ball ();
		// The screen is expected never to sleep as soon as the ball exists, before any input.
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Input.SetAxis ("Horizontal", 1);
		Engine.Frame ();
		// 2000 x 0.9 x 0.02 s of force, a 0.02 s step.
		Near (0.72f, ball.playerRigidBody.velocity.x);
		// The shadow trails the moved ball by a fixed offset: +0.02 on x and -0.2 on z.
		Near (ball.transform.position.x + 0.02f, ball.playerShadow.transform.position.x);
		Near (ball.transform.position.z - 0.2f, ball.playerShadow.transform.position.z);
	}

	[Fact]
	public void TiltPushesTheBallOnlyThroughTheCalibration ()
	{
		// The device type is set before the ball and the pause menu are made.
		SystemInfo.deviceType = DeviceType.Handheld;
		PlayerController ball = Ball ();
		PauseMenuController pause = Add<PauseMenuController> ();
		// With no calibration yet, a 0.5 sideways tilt leaves the ball still.
		Input.acceleration = new Vector3 (0.5f, 0, -0.866f);
		Engine.Frame ();
		Assert.Equal (0, ball.playerRigidBody.velocity.x);

		Input.acceleration = new Vector3 (0, 0, -1);
		pause.OnClickCalibrateButton ();
		Input.acceleration = new Vector3 (0.5f, 0, -0.866f);
		Engine.Frame ();
		// 0.5 x 0.9 x 4500 x 0.02 s of force, a 0.02 s step.
		Near (0.81f, ball.playerRigidBody.velocity.x);

		// Calibrating at the reading that is current makes that reading neutral, so a frame with
		// the same tilt adds no speed once the velocity is zeroed.
		Input.acceleration = new Vector3 (0, -0.6f, -0.8f);
		pause.OnClickCalibrateButton ();
		ball.playerRigidBody.velocity = Vector3.zero;
		Engine.Frame ();
		Near (0, ball.playerRigidBody.velocity.magnitude);
	}

	[Fact]
	public void SpringsPushHalfASecondLater ()
	{
		PlayerController ball = Ball ();
		Engine.Touch (ball.gameObject, Make ("Spring", "Spring-Z"));
		Engine.Touch (ball.gameObject, Make ("Spring", "SpringMinus-X"));
		// 24 frames is 0.48 s, still short of the half-second delay.
		Engine.Frame (24);
		Assert.Equal (0, ball.playerRigidBody.velocity.z);
		// Two more frames reach 0.52 s and both pushes land: +30 on z from Spring-Z and -30 on x
		// from SpringMinus-X.
		Engine.Frame (2);
		Near (30, ball.playerRigidBody.velocity.z);
		Near (-30, ball.playerRigidBody.velocity.x);
		// Spring-X pushes +30 on x after its own delay, which cancels the earlier -30.
		Engine.Touch (ball.gameObject, Make ("Spring", "Spring-X"));
		Engine.Frame (26);
		Near (0, ball.playerRigidBody.velocity.x);
	}

	/// <summary>
	/// Builds a bare object named after the component type. The Rigidbody is added before the
	/// component, so it is already present when the component is added.
	/// </summary>
	static T Mover<T> (float x = 0) where T : MonoBehaviour, new()
	{
		GameObject o = Make (typeof(T).Name, "Untagged", x);
		o.AddComponent<Rigidbody> ();
		return o.AddComponent<T> ();
	}

	[Fact]
	public void MovingHazardsSlideToTheirOffsetAndStopOnContact ()
	{
		BombMove bomb = Mover<BombMove> ();
		BombMove bombOnZ = Mover<BombMove> ();
		bombOnZ.isBombMovingOnZaxis = true;
		WheelMove wheel = Mover<WheelMove> ();
		wheel.isWheelMovingOnZaxis = wheel.is_Z_opposite = true;
		WheelMoveMediumLength medium = Mover<WheelMoveMediumLength> (2);
		medium.is_X_opposite = true;
		WheelMoveSmallLength small = Mover<WheelMoveSmallLength> ();
		small.isWheelMovingOnXaxis = true;
		Engine.Frame (50);
		// At 1 s: half way for speed 0.5, 0.35 of the way for the long wheel.
		Near (3.25f, bomb.transform.position.x);
		Near (-2.5f, bombOnZ.transform.position.z);
		Near (2.8f, wheel.transform.position.z);
		Near (-0.5f, medium.transform.position.x);
		Near (-0.6f, small.transform.position.x);

		// bombOnZ is left out of the touches and keeps moving, which makes it the control case.
		MonoBehaviour[] touched = { bomb, wheel, medium, small };
		foreach (MonoBehaviour hazard in touched)
			Engine.Touch (Make ("Ball", "Player"), hazard.gameObject);
		// Positions are captured as rounded strings right after contact and must stay the same
		// over the next 25 frames.
		string stopped = string.Join (" ", Array.ConvertAll (touched, h => h.transform.position));
		Engine.Frame (25);
		Assert.Equal (stopped, string.Join (" ", Array.ConvertAll (touched, h => h.transform.position)));
		// The untouched bomb has moved on from where it stood at one second.
		Assert.NotEqual (-2.5f, bombOnZ.transform.position.z);
	}

	[Fact]
	public void OscillatingTrapsTurnAtTheirDistanceAndComeBack ()
	{
		HorizontalPushersController pushers = Add<HorizontalPushersController> ();
		// 32 steps of 0.035 out, a turn, 56 of 0.020 back.
		Engine.Frame (33);
		Near (1.12f, pushers.spikeUpTwo.transform.position.x);
		Near (-1.12f, pushers.spikeUpThree.transform.position.x);
		// 56 return steps of 0.020 undo the 1.12 gained outwards (56 x 0.020 = 1.12), so the
		// pushers end back at 0.
		Engine.Frame (57);
		Near (0, pushers.spikeUpOne.transform.position.x);

		HorizontalSpikeCrunchController crunch = Add<HorizontalSpikeCrunchController> ();
		Engine.Frame (27);
		// 0.91 equals 26 steps of 0.035. Each spike's expected offset is the negative of its
		// partner's.
		Near (0.91f, crunch.spikeLeftOne.transform.position.x);
		Near (-0.91f, crunch.spikeLeftTwo.transform.position.x);
		Near (-0.91f, crunch.spikeRightOne.transform.position.x);
		Near (0.91f, crunch.spikeRightTwo.transform.position.x);

		LaserMover lasers = Add<LaserMover> ();
		// After 30 frames the lasers are 1.74 out in opposite directions, and 30 frames more bring
		// LaserOne back to 0.
		Engine.Frame (30);
		Near (1.74f, lasers.LaserTwo.transform.position.x);
		Near (-1.74f, lasers.LaserFour.transform.position.x);
		Engine.Frame (30);
		Near (0, lasers.LaserOne.transform.position.x);

		LaserVerticalMover vertical = Add<LaserVerticalMover> ();
		Engine.Frame (30);
		Near (1.74f, vertical.LaserThree.transform.position.z);
		Near (-1.74f, vertical.LaserSix.transform.position.z);
		// The vertical mover shifts along z only, so x stays at exactly 0.
		Assert.Equal (0, vertical.LaserOne.transform.position.x);
	}

	[Fact]
	public void SpinnersRotateAtTheirRates ()
	{
		LaserRotator laser = Add<LaserRotator> ();
		LaserRotator anticlockwise = Add<LaserRotator> ();
		anticlockwise.isRotatingAntiClockwise = true;
		KeyRotator key = Add<KeyRotator> ();
		WheelController wheel = Add<WheelController> ();
		// 10 frames is 0.2 s.
		Engine.Frame (10);
		// 0.2 s: 18 degrees for the laser, 36 for the key, 72 back for the wheel.
		Near (18, laser.transform.eulerAngles.z);
		Near (18, laser.laserBase.transform.eulerAngles.z);
		// Euler angles read back in the 0 to 360 range, so 18 degrees anticlockwise shows as 342
		// and the wheel's 72 degrees backwards shows as 288.
		Near (342, anticlockwise.transform.eulerAngles.z);
		Near (342, anticlockwise.laserBase.transform.eulerAngles.z);
		Near (36, key.transform.eulerAngles.x);
		Near (288, wheel.transform.eulerAngles.z);
	}

	[Fact]
	public void ContactBreaksTheBall ()
	{
		GameObject ball = Make ("Ball", "Player");
		WheelController wheel = Add<WheelController> ();
		Engine.Frame ();
		Engine.Touch (ball, wheel.gameObject);
		// One contact hides the ball, the wheel's shadow and the wheel itself, and shows the
		// broken pieces.
		Assert.False (ball.activeSelf || wheel.PlayerShadow.activeSelf || wheel.gameObject.activeSelf);
		Assert.True (wheel.BreakablePlayer.activeSelf);
		// 101 frames, just over two seconds, is enough for the pieces to be hidden again.
		Engine.Frame (101);
		Assert.False (wheel.BreakablePlayer.activeSelf);

		// The wheel left the ball inactive, so it is switched back on before the bomb case.
		ball.SetActive (true);
		MovingBombController bomb = Add<MovingBombController> ();
		Engine.Frame ();
		// Before contact the bomb's Flame and Player objects stay hidden; contact turns both on.
		Assert.False (bomb.Flame.activeSelf || bomb.Player.activeSelf);
		Engine.Touch (ball, bomb.gameObject);
		Assert.False (ball.activeSelf || bomb.gameObject.activeSelf || bomb.PlayerShadow.activeSelf);
		Assert.True (bomb.Flame.activeSelf && bomb.Player.activeSelf);
	}

	[Fact]
	public void LaserBreaksTheBallAndASpecialBallGetsASpareCopy ()
	{
		GameObject ball = Make ("Ball", "Player");
		PlayerLaserController laser = ball.AddComponent<PlayerLaserController> ();
		laser.breakablePlayer = Make ("Pieces");
		laser.breakablePlayer.SetActive (false);
		laser.playerShadow = Make ("Shadow");
		// A special ball is what should leave a spare copy of the pieces once they hide.
		Constants.IS_SPECIAL_BALL = true;
		Engine.Frame ();
		Engine.Touch (ball, Make ("Laser", "Laser"));
		// Contact with a Laser-tagged object hides the ball and its shadow and switches off the
		// ball's collider.
		Assert.False (ball.activeSelf || laser.playerShadow.activeSelf || ball.GetComponent<Collider> ().enabled);
		GameObject pieces = laser.breakablePlayer;
		Assert.True (pieces.activeSelf);
		Engine.Frame (101);
		Assert.False (pieces.activeSelf);
		// The pieces field now holds a new inactive clone, which Unity names with "(Clone)", ready
		// for another break.
		Assert.Equal ("Pieces(Clone)", laser.breakablePlayer.name);
		Assert.False (laser.breakablePlayer.activeSelf);
	}

	[Fact]
	public void ObstacleBreaksOnlyAboveSpeed19 ()
	{
		GameObject ball = Make ("Ball", "Player");
		Obstacle_Controller obstacle = Add<Obstacle_Controller> ();
		obstacle.rb = ball.AddComponent<Rigidbody> ();
		Engine.Frame ();
		// A speed of exactly 19 leaves the obstacle whole.
		obstacle.rb.velocity = new Vector3 (19, 0, 0);
		Engine.Touch (ball, obstacle.gameObject);
		Assert.True (obstacle.gameObject.activeSelf);
		Assert.False (obstacle.Obstacle.activeSelf);
		// The magnitude of (19, 1, 0) is about 19.03, just over the limit. This contact therefore
		// hides the obstacle and shows its Obstacle pieces, which hide again after 101 frames.
		obstacle.rb.velocity = new Vector3 (19, 1, 0);
		Engine.Touch (ball, obstacle.gameObject);
		Assert.False (obstacle.gameObject.activeSelf);
		Assert.True (obstacle.Obstacle.activeSelf);
		Engine.Frame (101);
		Assert.False (obstacle.Obstacle.activeSelf);
	}

	[Fact]
	public void KeysSetTheirFlagsByTag ()
	{
		PlayerController ball = Ball ();
		// The tag alone picks the flag: "Key" sets IS_KEY_COLLECTED and "Key2" sets
		// IS_SECOND_KEY_COLLECTED.
		KeyRotator first = Add<KeyRotator> ("Key");
		KeyRotator second = Add<KeyRotator> ("Key2");
		Engine.Frame ();
		Assert.False (first.keyParticle.activeSelf);
		Engine.Touch (ball.gameObject, first.gameObject);
		Assert.True (Constants.IS_KEY_COLLECTED);
		// Collecting the first key leaves the second flag false, hides the key and shows its
		// particle.
		Assert.False (Constants.IS_SECOND_KEY_COLLECTED || first.gameObject.activeSelf);
		Assert.True (first.keyParticle.activeSelf);
		Engine.Touch (ball.gameObject, second.gameObject);
		Assert.True (Constants.IS_SECOND_KEY_COLLECTED);
	}

	[Fact]
	public void MagicDoorMovesTheBallAndStopsSteeringForASecond ()
	{
		PlayerController ball = Ball ();
		MagicDoorController door = Add<MagicDoorController> ();
		door.player = ball.gameObject;
		door.secondDoor = Make ("Door2", "Untagged", 5, 1, 20);
		door.cam = Make ("Camera", "Untagged", 7, 8, 9).AddComponent<Camera> ();
		door.particle = Make ("Particle");
		Engine.Touch (ball.gameObject, door.gameObject);
		// The ball lands on the second door. The camera keeps its x and y and takes a z 1.5 short
		// of the door: 20 - 1.5 = 18.5.
		Assert.Equal ("(5.00, 1.00, 20.00)", ball.transform.position.ToString ());
		Assert.Equal ("(7.00, 8.00, 18.50)", door.cam.transform.position.ToString ());
		// Steering is off right after the jump. After 50 frames, one second, the multiplier is
		// back at 0.9 and the particle is hidden.
		Assert.Equal (0, Constants.SENSITIVITY_MULTIPLIER);
		Engine.Frame (50);
		Assert.Equal (0.9f, Constants.SENSITIVITY_MULTIPLIER);
		Assert.False (door.particle.activeSelf);
	}

	/// <summary>
	/// The rows probe buckets of width over height. Square 1.0 raises the camera to y 18.5 and
	/// keeps the 5 x 6 scale. 1.01 and 1.25 share a bucket that leaves x scale at 5, while 1.251
	/// crosses into the next one. 1.5, about 1.778 (1920 x 1080) and 1.78 each get their own camera
	/// z and scales.
	/// </summary>
	[Theory]
	[InlineData (1440, 960, 0, 7.5f, 0.29f, 0.35f)]
	[InlineData (1000, 1000, 18.5f, 0, 5, 6)]
	[InlineData (1010, 1000, 0, 9, 5, 0.42f)]
	[InlineData (1250, 1000, 0, 9, 5, 0.42f)]
	[InlineData (1251, 1000, 0, 9, 0.31f, 0.42f)]
	[InlineData (1920, 1080, 0, 6.75f, 0.31f, 0.35f)]
	[InlineData (1780, 1000, 0, 6.75f, 0.33f, 0.31f)]
	public void CameraFitsTheAspectBucket (int width, int height, float cameraY, float cameraZ, float scaleX, float scaleY)
	{
		Screen.width = width;
		Screen.height = height;
		UICameraController fit = Add<UICameraController> ();
		// Both scales start at (5, 6, 7) so each row shows which axes the fit rewrites; z stays 7
		// in every case.
		fit.bgCloth.transform.localScale = fit.background.transform.localScale = new Vector3 (5, 6, 7);
		Engine.Frame ();
		Assert.Equal (new Vector3 (0, cameraY, cameraZ).ToString (), fit.mainCamera.transform.position.ToString ());
		Assert.Equal (new Vector3 (scaleX, scaleY, 7).ToString (), fit.background.transform.localScale.ToString ());
		Assert.Equal (new Vector3 (scaleX, scaleY, 7).ToString (), fit.bgCloth.transform.localScale.ToString ());
	}
}
