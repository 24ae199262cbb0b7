/*
 * Moves a GameObject along a graph of Waypoint nodes. Start sets the current node to the nearest
 * registered node when none is given. SetPath finds a route to a target, and Update walks it a
 * step per frame, finally turning to the destination's rotation. Route search writes cameFrom and
 * distance on the shared nodes, so it resets them first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WaypointSystem{
	public class WaypointAgent : MBehaviour {
		public Waypoint currentWaypoint;
		public Waypoint destinationWaypoint;
		private Waypoint nextWaypoint;
		private Waypoint[] path;
		private int pathIdx;
	
		public float speed = 2;
		public float rotationSpeed = 3.8f;
		public float stoppingDistance = 0.2f; 

		private bool arrived = false;
		public bool IsMoving{
			get{ return !arrived; }
		}

		void Start() {
			if( currentWaypoint == null ){
				float minSqrDis = 0;
				float sqrDis = 0;
				for(int i = 0 ; i < WaypointController.Nodes.Count ; i++) {
					sqrDis = ( transform.position - WaypointController.Nodes[ i ].transform.position ).sqrMagnitude;
					if( sqrDis < minSqrDis || currentWaypoint==null ) {
						currentWaypoint = WaypointController.Nodes[ i ];
						minSqrDis = sqrDis;
					}
				}
			}
			arrived = true;
		}
	
		void Update() {
			if( !arrived && speed>0 ){
				Vector3 disVec = nextWaypoint.transform.position - transform.position;
				float mag = disVec.magnitude;
				// Within stoppingDistance the node counts as reached; past the last path entry the
				// agent rotates towards the destination until within one degree, then stops.
				if(mag <= stoppingDistance) {
					currentWaypoint = nextWaypoint;
					if( pathIdx >= path.Length ) {
						if(Quaternion.Angle(transform.rotation, destinationWaypoint.transform.rotation)>1){
							transform.rotation = Quaternion.Lerp( transform.rotation, destinationWaypoint.transform.rotation, Time.deltaTime * rotationSpeed );
						}else{
							arrived = true;
						}
						return;
					}
					nextWaypoint = path[ pathIdx++ ]; 
					disVec = nextWaypoint.transform.position - transform.position;
					mag = disVec.magnitude;
				}
				// Min with the remaining distance keeps the step from overshooting the node; the
				// mag check keeps LookRotation from getting a zero vector.
				transform.position += disVec.normalized * Mathf.Min(speed*Time.deltaTime, mag);
				if(mag > 0) 
					transform.rotation = Quaternion.Lerp( transform.rotation, Quaternion.LookRotation( disVec ), Time.deltaTime * rotationSpeed );
			}
		}
		
		public void SetPath( string target ) {
			SetPath( WaypointController.getWaypointByName( target ) );
		}
		
		/// <summary>
		/// An unreachable target leaves the current movement state untouched.
		/// </summary>
		public void SetPath( Waypoint target ){
			Waypoint[] found = GetPath( target ); 
			if( found==null ) { 
				return; 
			}
			path = found;
			pathIdx = 0; 
			// While moving, if the new route's second node is the one being approached, the node
			// just left is skipped: heading from A to B, a route A, B, D keeps heading for B.
			if( !arrived && path.Length>1 && path[ 1 ] == nextWaypoint ) {
				pathIdx = 1;
			}
			arrived = false;
			destinationWaypoint = target;
			nextWaypoint = path[ pathIdx ];
		}
	
		
		Waypoint[] GetPath( Waypoint target ){ 
			if(target == null) {
				return null;
			}
			if(target == currentWaypoint) {	
				return new Waypoint[1]{target};
			}
			float neighborDis = 0;
			Waypoint from = currentWaypoint;
			// cameFrom doubles as the visited mark, so every node is cleared first; distance needs
			// no reset because a node's first visit overwrites it.
			WaypointController.ResetAllNodes();
			from.distance = 0;
			from.cameFrom = null; 
			List<Waypoint> nextFrom = new List<Waypoint>(); 
			List<Waypoint> openList = new List<Waypoint>();
			while( true ){ 
				for(int i = 0 ; i<from.neighbor.Count ; i++){ 
					if(from.neighbor[i]!=null){
						if(from.neighbor[i].cameFrom==null){
							from.neighbor[i].cameFrom = from;
							from.neighbor[i].distance = from.distance + ( from.neighbor[i].transform.position - from.transform.position ).magnitude; 
						}else if( ( neighborDis = from.distance+( from.neighbor[i].transform.position - from.transform.position ).magnitude ) < from.neighbor[i].distance){
							from.neighbor[i].cameFrom = from;
							from.neighbor[i].distance = neighborDis;
						}
						if( !nextFrom.Contains( from.neighbor[i] ) && !openList.Contains( from.neighbor[i] ) ){
							nextFrom.Add( from.neighbor[i] );
						}
					}
				}
				// The search ends once the target has a predecessor; if no nodes are left to
				// expand and the target is unreached, null reports no route.
				if(target.cameFrom != null){
					break;
				}else{
					openList.Add(from);
					nextFrom.Remove(from);
					from = null;
					if( nextFrom.Count>0 ){
						from = nextFrom[ 0 ];
					}else if( target.cameFrom==null ){
						return null;
					}
				}
			}
			
			List<Waypoint> route = new List<Waypoint>();
			route.Add( target );
			// The start may have gained a predecessor from a neighbour during the search; clearing
			// it stops the walk back at the start, so the array runs from the current node to the
			// target.
			this.currentWaypoint.cameFrom = null;
			while(target.cameFrom!=null){
				route.Add( target.cameFrom );
				target = target.cameFrom; 
			}
			route.Reverse();
			return route.ToArray();
		}
	
	}
}
