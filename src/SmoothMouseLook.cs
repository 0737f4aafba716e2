using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Mouse Look")]
public class SmoothMouseLook : MonoBehaviour
{
	//Using Mouse X and Mouse Y to properly position player view axises
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	public RotationAxes axes = RotationAxes.MouseXAndY;
	//set sensitivity of player view
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	//set view angles of player view for when they are finished with each argument
	public float minimumX = -360F;
	public float maximumX = 360F;
	public float minimumY = -60F;
	public float maximumY = 60F;

	//storing our rotational Euler angles here
	float rotationX = 0F;
	float rotationY = 0F;
	//average out mouse axises because computers don't like numbers that changes really quickly
	private List<float> rotArrayX = new List<float>();
	float rotAverageX = 0F;	
	private List<float> rotArrayY = new List<float>();
	float rotAverageY = 0F;
	//for frame retention for average arrays
	public float frameCounter = 20;

	//cache our parenttransforms for storing rotational data after calculating
	//axis smoothing and averaging
	Quaternion originalRotation;
	Transform parentTransform;

    void Update()
    {
		if (axes == RotationAxes.MouseXAndY)
		{
			rotAverageY = 0f;
			rotAverageX = 0f;

			// The running totals are never clamped, only their average, so turning past a limit
			// must be undone before the view moves back.
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationX += Input.GetAxis("Mouse X") * sensitivityX;

			rotArrayY.Add(rotationY);
			rotArrayX.Add(rotationX);

			// Dropping the oldest sample once the count reaches frameCounter keeps at most
			// frameCounter - 1 samples; with 20, the view averages the last 19 frames. The newest
			// sample always stays, so 1 or less turns smoothing off.
			if (rotArrayY.Count > 1 && rotArrayY.Count >= frameCounter)
			{
				rotArrayY.RemoveAt(0);
			}
			if (rotArrayX.Count > 1 && rotArrayX.Count >= frameCounter)
			{
				rotArrayX.RemoveAt(0);
			}

			for (int j = 0; j < rotArrayY.Count; j++)
			{
				rotAverageY += rotArrayY[j];
			}
			for (int i = 0; i < rotArrayX.Count; i++)
			{
				rotAverageX += rotArrayX[i];
			}

			// A sample was just added, so the count is at least 1 here.
			rotAverageY /= rotArrayY.Count;
			rotAverageX /= rotArrayX.Count;

			// Y is limited to the pitch range, -60 to 60 by default.
			rotAverageY = ClampAngle(rotAverageY, minimumY, maximumY);
			rotAverageX = ClampAngle(rotAverageX, minimumX, maximumX);

			// Rotating about Vector3.left makes positive mouse Y tilt the view up.
			Quaternion yQuaternion = Quaternion.AngleAxis(rotAverageY, Vector3.left);
			Quaternion xQuaternion = Quaternion.AngleAxis(rotAverageX, Vector3.up);

			// Yaw is composed before pitch, so pitch tilts around the already-turned side axis and
			// no roll builds up.
			parentTransform.localRotation = originalRotation * xQuaternion * yQuaternion;
		}
		else if (axes == RotationAxes.MouseX)
		{
			rotAverageX = 0f;

			rotationX += Input.GetAxis("Mouse X") * sensitivityX;

			rotArrayX.Add(rotationX);

			if (rotArrayX.Count > 1 && rotArrayX.Count >= frameCounter)
			{
				rotArrayX.RemoveAt(0);
			}
			for (int i = 0; i < rotArrayX.Count; i++)
			{
				rotAverageX += rotArrayX[i];
			}
			rotAverageX /= rotArrayX.Count;

			rotAverageX = ClampAngle(rotAverageX, minimumX, maximumX);

			Quaternion xQuaternion = Quaternion.AngleAxis(rotAverageX, Vector3.up);
			parentTransform.localRotation = originalRotation * xQuaternion;
		}
		else
		{
			rotAverageY = 0f;

			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;

			rotArrayY.Add(rotationY);

			if (rotArrayY.Count > 1 && rotArrayY.Count >= frameCounter)
			{
				rotArrayY.RemoveAt(0);
			}
			for (int j = 0; j < rotArrayY.Count; j++)
			{
				rotAverageY += rotArrayY[j];
			}

			rotAverageY /= rotArrayY.Count;

			rotAverageY = ClampAngle(rotAverageY, minimumY, maximumY);

			Quaternion yQuaternion = Quaternion.AngleAxis(rotAverageY, Vector3.left);
			parentTransform.localRotation = originalRotation * yQuaternion;
		}
	}

	void Start()
	{
		// GetComponentInParent checks this object first, so parentTransform is always this
		// object's own Transform.
		Rigidbody rigidbody = GetComponentInParent<Rigidbody> ();
		parentTransform = GetComponentInParent<Transform> ();
		if (rigidbody)
		{
			// Freezing rotation stops physics from turning the body, so only this script sets its
			// rotation.
			rigidbody.freezeRotation = true;
		}
		// Captured once; every later rotation is an offset from it.
		originalRotation = parentTransform.localRotation;
		Cursor.lockState = CursorLockMode.Locked;
	}

	/// <summary>
	/// The % operator keeps the sign, so the angle is inside -360 to 360 before clamping: 370
	/// becomes 10, and -370 becomes -10.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		angle = angle % 360;
		if ((angle >= -360F) && (angle <= 360F))
		{
			if (angle < -360F)
			{
				angle += 360F;
			}
			if (angle > 360F)
			{
				angle -= 360F;
			}
		}
		return Mathf.Clamp(angle, min, max);
	}
}
