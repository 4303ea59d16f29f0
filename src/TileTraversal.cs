/*
 * Works on hex cells in axial coordinates: Distance counts the steps between two cells, and
 * GetSurrounding lists the cells around a centre cell. No method in this class calls them.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileTraversal : MonoBehaviour {
	
	public struct Point{
		public int x;
		public int y;
	}
	
	bool  isOffset;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isOffset){
		}
	}
	
	int Distance(Point currentLocation, Point furthestPoint){
		// Axial hex distance is half of |dx| + |dy| + |dx + dy|. For example, (0,0) to (2,-1)
		// gives (2 + 1 + 1) / 2 = 2.
		return (Mathf.Abs(furthestPoint.x - currentLocation.x) + Mathf.Abs(furthestPoint.y - currentLocation.y) + Mathf.Abs(currentLocation.x + currentLocation.y - furthestPoint.x - furthestPoint.y))/2;
	}
	List<Point> GetSurrounding(Point centre, int distance){
		List<Point> results = new List<Point>();
		// Adds the six axial neighbour offsets (+1,0), (+1,-1), (0,-1), (-1,0), (-1,+1) and
		// (0,+1), each at Distance 1 from the centre.
		if(distance== 1){
			Point direction;
			direction.x = centre.x + 1;
			direction.y = centre.y-0;
			results.Add(direction);
			direction.x = centre.x + 1;
			direction.y = centre.y-1;
			results.Add(direction);
			direction.x = centre.x+0;
			direction.y = centre.y-1;
			results.Add(direction);
			direction.x = centre.x-1;
			direction.y = centre.y-0;
			results.Add(direction);
			direction.x = centre.x-1;
			direction.y = centre.y+1;
			results.Add(direction);
			direction.x = centre.x+0;
			direction.y = centre.y+1;
		  	results.Add(direction);
		}else{
			for(int x = -distance+centre.x; x < distance+centre.x;x++){
				for(int y = -distance+centre.y; y < distance+centre.y; y++){
					if((x-centre.x)+(y-centre.y)<= distance &&(x-centre.x)+(y-centre.y)>=-distance ){
						
					}
				}
			}
		}
		return results;
	}
}
