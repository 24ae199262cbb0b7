using UnityEngine;
using System.Collections.Generic;

namespace WaypointSystem
{
	/// <summary>A node of the waypoint graph; it joins WaypointController.Nodes while it exists.</summary>
	public class Waypoint : MonoBehaviour
	{
		public List<Waypoint> neighbor = new List<Waypoint>();
		[System.NonSerialized] public Waypoint cameFrom;
		[System.NonSerialized] public float distance;

		void Awake()
		{
			WaypointController.Nodes.Add(this);
		}

		void OnDestroy()
		{
			WaypointController.Nodes.Remove(this);
		}
	}
}
