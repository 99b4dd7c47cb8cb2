using UnityEngine;

// Controls the objects with the tag "SnowSurfaces"
// Either increases or decreases the transparency/"acum" of the Snow Deformation surfaces
// by posing the public variables to the ExtTransitionSpeed and varAcum (External Transition Speed and Accumulation)
// Static to avoid the need to call the other inherited functions/variables
public class SnowGlobalControl : MonoBehaviour {
	
	public bool snowFall;
	public float transitionSpeed = 1;
	public float offLevel = 1;
	public bool melt;
	
	public static float varAcum;
	public static int snowDir;
	public static bool extSnowFall;
	public static float extTransitionSpeed;
	
	private Transform mytransform;	
	private Vector3[] vertices;	// Vertices in Local Space (i.e. brings the object's 0 to the centre, normalised)
	private int vertCount; 
	
	private GameObject snowAcum;
	private GameObject snowPart;

	// Updates on all FixedUpdate Frames for non-lock FPS functions/changes
	public void FixedUpdate(){
		extSnowFall = snowFall;
		extTransitionSpeed = transitionSpeed;
		
		// Prevents the start, or rever, of this script in already "full" levels
		if (varAcum >= offLevel){
			snowFall = false;
		}

		if (snowFall){
			snowDir = 1;
		}
		else if (melt){
			snowDir = -1;
		}
		else{
			snowDir = 0;
		}
		
		Acumulate();
	}

	public void Acumulate(){
		GameObject[] snowSurface = GameObject.FindGameObjectsWithTag("SnowSurfaces");
		GameObject[] snowParticle = GameObject.FindGameObjectsWithTag("SnowParticles");

		for(var i=0; i < snowSurface.Length; i++){
			float alpha = snowSurface[i].renderer.material.color.a;
			// Lerping from a to a + snowDir by t moves alpha by snowDir * t, e.g. transitionSpeed
			// 1, deltaTime 0.02 gives 0.00001 per step; varAcum ends holding the last surface's
			// value.
			varAcum = Mathf.Lerp(alpha, alpha + snowDir,  Time.deltaTime * (transitionSpeed * 0.0005f));
			
			// Limits how much the surface can accumulate
			if(varAcum < 1 && varAcum > 0.1f){
				Color tmp = snowSurface[i].renderer.material.color;
				tmp.a = varAcum;
				snowSurface[i].renderer.material.color = tmp;
			}
		}
		// Emission follows snowFall, which has already been cleared if the level is full.
		for (var j=0; j < snowParticle.Length; j++){
			if(snowFall){
				snowParticle[j].particleEmitter.emit = true;
			}
			else{
				snowParticle[j].particleEmitter.emit = false;			
			}
		}
	}
}
