/*
 * Tests drive the orbiting camera through touch, scroll and tilt input, and check the two timed
 * destroyers against the clock. Helpers build a camera aimed at a target and feed touch input one
 * 0.1 s frame at a time. Assertions read the camera's yaw (x), pitch (y) and distance fields after
 * each frame.
 */
using UnityEngine;
using Xunit;

public class OrbitCameraAndTimedDestroyTests : EngineTest
{
	/// <summary>
	/// Starts the camera at pitch 20 and yaw 30 with a Rigidbody, so the test can check that the
	/// orbit freezes the body's rotation.
	/// </summary>
	static SmoothLookAt Orbit(Vector3 target)
	{
		GameObject camera = Level.Make("Camera");
		camera.transform.rotation = Quaternion.Euler(20, 30, 0);
		camera.AddComponent<Rigidbody>();
		SmoothLookAt orbit = camera.AddComponent<SmoothLookAt>();
		orbit.target = Level.Make("Target").transform;
		orbit.target.position = target;
		return orbit;
	}

	/// <summary>
	/// Replaces all touches with a single one and advances exactly one frame, so each call is one
	/// step of a drag.
	/// </summary>
	static void Touch(TouchPhase phase, float x, float y)
	{
		Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
		Engine.Frame(0.1f);
	}

	[Fact]
	public void OrbitCameraTurnsWithADragAndStaysBehindTheTarget()
	{
		SmoothLookAt orbit = Orbit(new Vector3(1, 2, 3));
		Engine.Frame(0.1f);
		Assert.True(orbit.GetComponent<Rigidbody>().freezeRotation);
		Assert.Equal(12.5f, orbit.distanceCurrent);
		Assert.Equal(29.7f, orbit.x, 3);
		Assert.Equal(20, orbit.y, 3);

		Touch(TouchPhase.Began, 100, 100);
		Touch(TouchPhase.Moved, 280, 10);
		Assert.Equal(29.4f + 2 + 0.7f, orbit.x, 3);
		Assert.Equal(21, orbit.y, 3);
		Assert.Equal(21, orbit.transform.eulerAngles.x, 2);
		Assert.Equal(32.1f, orbit.transform.eulerAngles.y, 2);
		// The camera must keep its 12.5 distance and face the target: a point 12.5 units along its
		// forward axis lands on the target.
		Assert.Equal(12.5f, Vector3.Distance(orbit.transform.position, orbit.target.position), 3);
		Vector3 ahead = orbit.transform.position + orbit.transform.forward * 12.5f;
		Assert.Equal(0, Vector3.Distance(ahead, orbit.target.position), 3);
	}

	[Fact]
	public void OrbitCameraKeepsZoomAndPitchWithinLimitsAndDriftsTheLastWay()
	{
		SmoothLookAt orbit = Orbit(Vector3.zero);
		Engine.Frame(0.1f);
		Input.axes["Mouse ScrollWheel"] = -10;
		Engine.Frame(0.1f);
		Assert.Equal(15, orbit.distanceCurrent);
		Input.axes.Clear();
		// Two touches with a finger delta act as a pinch, which brings the distance from 15 down
		// to 10.
		Input.touches = new[] { new Touch { position = new Vector2(0, 0) }, new Touch { position = new Vector2(30, 0), deltaPosition = new Vector2(20, 0) } };
		Engine.Frame(0.1f);
		Assert.Equal(10, orbit.distanceCurrent);

		Touch(TouchPhase.Began, 500, 0);
		// A 9000-pixel vertical drag pins the pitch at its lower limit of -40.
		Touch(TouchPhase.Moved, 410, 9000);
		Assert.Equal(-40, orbit.y);
		float yaw = orbit.x;
		Input.touches = new Touch[0];
		Engine.Frame(0.1f);
		// With no input, the yaw keeps moving by 0.7 in one frame, in the direction of the last
		// drag.
		Assert.Equal(yaw - 0.7f, orbit.x, 3);

		// Angles wrap by 360 before clamping: 370 gives 10 and -370 gives -10, while 100 is
		// clamped to the upper limit of 80.
		Assert.Equal(10, SmoothLookAt.ClampAngle(370, -40, 80));
		Assert.Equal(-10, SmoothLookAt.ClampAngle(-370, -40, 80));
		Assert.Equal(80, SmoothLookAt.ClampAngle(100, -40, 80));
	}

	[Fact]
	public void OrbitCameraWithoutTargetStaysPutAndReadsTiltAgainstStart()
	{
		SmoothLookAt orbit = Orbit(Vector3.zero);
		orbit.target = null;
		orbit.transform.position = new Vector3(4, 5, 6);
		Input.acceleration = new Vector3(1, 0, 0);
		Play(1);
		Assert.Equal(0, Vector3.Distance(new Vector3(4, 5, 6), orbit.transform.position));
		Assert.Equal(0, Vector3.Distance(new Vector3(0, 0, -1), orbit.getAccelerometer(new Vector3(1, 0, 0))), 3);
	}

	[Fact]
	public void TimedObjectDestructorRemovesTheObjectAfterTimeOut()
	{
		// The object is activated only after timeOut is set, so the component starts with the 2
		// second value.
		GameObject bullet = Level.Make("Bullet", false);
		bullet.AddComponent<TimedObjectDestructor>().timeOut = 2;
		bullet.SetActive(true);

		Play(1.9f);
		Assert.NotNull(GameObject.Find("Bullet"));
		Play(0.1f);
		Assert.Null(GameObject.Find("Bullet"));
	}

	[Fact]
	public void TimedObjectDestructor1LeavesChildrenOnlyWithDetachChildren()
	{
		foreach (bool detach in new[] { true, false })
		{
			// bool's ToString makes the names ShellTrue, ShellFalse and so on.
			GameObject shell = Level.Make("Shell" + detach, false);
			Level.Make("Spark" + detach).transform.parent = shell.transform;
			shell.AddComponent<TimedObjectDestructor1>().detachChildren = detach;
			shell.SetActive(true);
		}
		Play(1);
		Assert.Null(GameObject.Find("ShellTrue"));
		Assert.Null(GameObject.Find("ShellFalse"));
		// Only the child of the detaching shell survives its parent's destruction.
		Assert.NotNull(GameObject.Find("SparkTrue"));
		Assert.Null(GameObject.Find("SparkFalse"));
	}
}
