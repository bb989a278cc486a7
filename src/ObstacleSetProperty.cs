/*
 * Measures an obstacle set from its own mesh and its child meshes, giving its z length. It can
 * also push each child obstacle forward by a time-based offset.
 */
using UnityEngine;
using System.Collections.Generic;
public class ObstacleSetProperty : MonoBehaviour 
{
	public float length;
	public List<Obstacle> obstacles;
	public float PlayerBikeSpeed;

	public Bounds bounds;
	void OnEnable()
	{
		RecalculateBounds();
		obstacles=new List<Obstacle>();
		// For example, z bounds from -5 to 5 with a local x scale of 2 give a length of 20.
		length=Mathf.Abs(bounds.min.z-bounds.max.z) * transform.localScale.x;
	}

	public void InitObstaclePosition(float t)
	{
		foreach(Transform child in transform)
		{
			Obstacle ob=child.GetComponent<Obstacle>();
			obstacles.Add(ob);
			// Every direct child needs an Obstacle. For example, t = 2 and speed 5 move it +10
			// along z. The list keeps growing until the next OnEnable.
			ob.transform.position+=new Vector3(0.0f,0.0f,t*ob.speed);
		}
	}

	public void RecalculateBounds()
	{
		// Recalculate the bounds by combining the bounds of both the mesh renderer and all child mesh
		// renderers.
		MeshFilter meshfilter=GetComponent<MeshFilter>();
		if(meshfilter==null){
			// A zero box at the origin still counts when Encapsulate runs, so the origin always
			// lies inside the result.
			bounds=new Bounds(Vector3.zero,Vector3.zero);
		}
		else{
			bounds=meshfilter.sharedMesh.bounds;
		}
		
		MeshFilter[] meshFilters=GetComponentsInChildren<MeshFilter>();
		foreach(MeshFilter mf in meshFilters)
		{
			if(mf==meshfilter)
				continue;
			// Only the child's localPosition offsets its bounds; its rotation and scale are not
			// applied.
			Vector3 relpos=mf.transform.localPosition;
			Bounds lbounds=mf.sharedMesh.bounds;

			lbounds.center+=relpos;
			bounds.Encapsulate(lbounds);
		}
	}
}
