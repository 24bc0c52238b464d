using UnityEngine;

/// <summary>
/// The mission camera: follows the player along the mission's path, keeping its offset, and shakes
/// on the finishers' and props' messages.
/// </summary>
public class ScriptCameraControl : MonoBehaviour
{
	private string pathName;
	private Vector3[] path;
	private Vector3 offset;
	private float shakeTime;
	private float shakePower;

	void initPathMoveMessage(string _pathName)
	{
		pathName = _pathName;
	}

	void Start()
	{
		path = iTweenPath.GetPath(pathName);
		offset = transform.position - GlobalVar.player.position;
	}

	void Update()
	{
		Vector3 position = GlobalVar.player.position + offset;
		if (path != null && path.Length > 0)
		{
			position.x = Mathf.Clamp(position.x, path[0].x, path[path.Length - 1].x);
		}
		if (shakeTime > 0)
		{
			shakeTime -= Time.deltaTime;
			position += Random.insideUnitSphere * shakePower;
		}
		transform.position = position;
	}

	void messageChakeMin(float time)
	{
		shakeTime = time;
		shakePower = 0.05f;
	}

	void messageChakeMid(float time)
	{
		shakeTime = time;
		shakePower = 0.15f;
	}
}
