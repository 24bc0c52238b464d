// Stand-in for the iTween plug-in's iTweenPath: a named list of nodes, registered when the
// component wakes, that iTweenPath.GetPath returns by name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	static readonly Dictionary<string, iTweenPath> registered = new Dictionary<string, iTweenPath>();

	public string pathName = string.Empty;
	public List<Vector3> nodes = new List<Vector3>();

	void Awake()
	{
		registered[pathName.ToLowerInvariant()] = this;
	}

	/// <summary>
	/// The nodes of the registered path of that name (case aside), or null.
	/// </summary>
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		if (requestedName != null && registered.TryGetValue(requestedName.ToLowerInvariant(), out path) && path != null)
		{
			return path.nodes.ToArray();
		}
		Debug.Log("iTweenPath: no path named " + requestedName);
		return null;
	}
}
