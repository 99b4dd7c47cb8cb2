using UnityEngine;
using System.Collections;

// Manipulates the mesh of "Snow Surfaces" according to the "SnowControl" script
// Reacts accordingly to "Snow Rise" and "Snow Plow" particles instantiated by the Character
// Local variables come from external ones like "acum"
// Time.deltaTime used to control changes of velocity independent of FPS

public class SnowDeform : MonoBehaviour 
{
	private float acum;
	private bool snowFall;
	private bool snowRise;
	private bool snowDeform;
	private bool snowPlow;
	private float transitionSpeed;
	
	public int riseScale;
	public float maximumHeight;
	public float plowDistance;			// Minimum threshold for the deformation effect
	public int plowPower;					// Exagerates the deformation effect

	public Transform plow;
	public GameObject plowParticles;
	private Transform mytransform;
	private Vector3[] vertices;	// Vertices in Local Space (i.e. brings the object's 0 to the centre, normalised)
	private int vertCount; 
	private GameObject snowAcum;
	private GameObject snowPart;
	
	// Needed to set the initial transform
	void Awake(){	
		
		mytransform = transform;
		Mesh mesh = (GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
		// Vertex count is cached once; Deform loops over this count, so the mesh must keep the
		// same number of vertices.
		vertCount = mesh.vertices.Length;
	}
		
	// Updates only on another FixedUpdate so to help calculate "volume" and "speed"
	public void FixedUpdate(){
	
		//Variables from "SnowControl" -> "SnowGlobalControl"
		transitionSpeed = SnowGlobalControl.extTransitionSpeed;
		acum = SnowGlobalControl.varAcum;
		snowFall = SnowGlobalControl.extSnowFall;
			
		// Define Snow Rise
		if(acum < 0.52f){ 
			snowRise = false;
		}
		// Allows the level of Snow to go up to the maximum
		else if (acum < maximumHeight){
			snowRise = true;
		}
		else{
			snowRise = false;
		}
	
		// Define if can Deform and Plow
		if (acum > 0.52f){
			snowDeform = true;
			snowPlow = true;
			StartCoroutine(Deform());
		}
		else{
			snowDeform = false;
			snowPlow = false;
		}
			
	}

	// Deformation with a distance limit
	public IEnumerator Deform(){

		// Define object's mesh, and extract its vertices to local space		
		Mesh mesh = (GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
		Vector3[] vertices = mesh.vertices;	

		for (int i = 0; i < vertCount; i++){
			// Tranform vertice world space to locate it in the level editor
			Vector3 worldVert = mytransform.TransformPoint(vertices[i]); 
			float dist = Vector3.Distance(plow.position, worldVert);
				
			// Rise Effect
			if (snowRise){
				// Rise per step = riseScale * snowDir * deltaTime * transitionSpeed * 0.0005, e.g.
				// 10 * 1 * 0.02 * 1 * 0.0005 = 0.0001; snowDir of -1 lowers the surface and 0
				// leaves it.
				vertices[i].y = vertices[i].y + (riseScale * SnowGlobalControl.snowDir) * (Time.deltaTime * (transitionSpeed*0.0005f));
			}
				
		    // Plow Deformation Effect
		    if(dist < plowDistance) { 
				if (snowPlow){
					// Dent grows with acum, e.g. plowPower 5, acum 0.8, deltaTime 0.02 gives 5 *
					// 0.8 * 0.0004 = 0.0016.
					vertices[i].y = vertices[i].y - (plowPower * acum) * (Time.deltaTime * 0.02f);
					// One particle object is spawned for every vertex within plowDistance, every
					// fixed step.
					Instantiate(plowParticles, plow.position, Quaternion.identity);
				} 			
			}
			
		}
		
		// Updated deformation each FixedUpdate
		yield return new WaitForFixedUpdate();
		// Vertices were copied before the wait, so changes made to the mesh during that step by
		// another Deform run are overwritten.
		mesh.vertices = vertices;
		// Normals must follow the moved vertices or lighting stays on the old shape.
		mesh.RecalculateNormals();
		
	}
}
