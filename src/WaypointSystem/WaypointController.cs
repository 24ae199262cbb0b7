/*
 * Holds the global list of Waypoint nodes in a lazily created singleton that Release discards, so
 * the next access starts with an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WaypointSystem{
public class WaypointController {
	private static bool init = false;

	private static WaypointController _instance = null;
	public static WaypointController instance {
		get{
			if(!init){
				init  = true;
				_instance = new WaypointController();
			}
			return _instance;
		}
	}
	public static void Release(){
		init = false;
		_instance = null;
	}
	
	private List<Waypoint> nodes = new List<Waypoint>();
	public static List<Waypoint> Nodes{
		get{
			return instance.nodes; 	
		} 
		set{
			instance.nodes = value;
		} 
	}



	public static void ResetAllNodes(){
		// Clears every node's cameFrom, the visited mark used by route searches.
		for( int i = 0 ; i<Nodes.Count ; i++ ){
			Nodes[ i ].cameFrom = null;
		}
	}
	
	/// <summary>
	/// Returns the first node whose GameObject name matches, or null.
	/// </summary>
	public static Waypoint getWaypointByName( string str ){
		for( int i = 0 ; i<Nodes.Count ; i++ ){
			if( str == Nodes[ i ].name ){
				return Nodes[ i ];
			}
		}
		return null;
	}
}
}
