using UnityEngine;

// Instantiates a footprint at the character's feet position, pointing ahead direction
// Controls their tranparency according to "SnowControl" script acum

public class SnowFootprints : MonoBehaviour {
	
	public GameObject footprintR;
	public GameObject footprintL;
	public float footDelay;
	public int decayRate;
	public float minSpeed;
	public float groundDistance;
	public Vector3 offset; // Instantiated footprint 'center' relative to the object's 'center'

	//Sounds
	public AudioClip[] footSounds;
	
	private CharacterController contoller;
	private float controllerVelocity;
	private float lastPrint;
	private bool rightLeft = true;
	private Transform mytransform; // Local
	private GameObject feet;
	private Quaternion reflected;
	private float ry;
	
	public static float acum;
	
	// Define initial transform
	public void Awake(){
		mytransform = transform;
	}
	
	// Prevents 'acum = 0'
	// Otherwise errors might occur with the deformation of the snow mesh
	public void FixedUpdate(){
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		controllerVelocity = controller.velocity.magnitude;
		
		acum = SnowGlobalControl.varAcum;
		// Prints need speed above both minSpeed and 1, and a snow level above 0.475.
		if(controllerVelocity > minSpeed && controllerVelocity > 1 && acum > 0.475f){
			FootPrints();
		}
	}
	
	// Instantiate Footprint with a delay independent of the controller.
	// Uses raycast for the spawning height. 
	// Sets left/right print and plays SFX
	public void FootPrints(){
		
		RaycastHit hit = new RaycastHit();
		
		// An empty footSounds array makes Random.Range return 0 and the index throws.
		AudioClip clip = footSounds[Random.Range(0, footSounds.Length)];
		
		if (Physics.Raycast(mytransform.position, -Vector3.up, out hit, groundDistance)) {
			if (hit.collider.CompareTag("Ground")) {
				// footDelay spaces prints in time, so faster movement does not give more prints
				// per second.
				if (Time.time > lastPrint + footDelay) {
					
					// Tilts the print to the hit surface before turning it to the character's
					// heading around world up.
					reflected = Quaternion.FromToRotation(Vector3.up, hit.normal);
					ry = mytransform.eulerAngles.y;
					
					// Alternates right and left on each print placed, not on each call.
					if(rightLeft == true){
						feet = Instantiate(footprintR, hit.point + offset, reflected) as GameObject;
						feet.transform.Rotate(0, ry, 0, Space.World);
							
						rightLeft = false;
							
							audio.clip = clip;
							audio.volume = 0.3f;
							audio.Play ();
					}
					else{
						feet = Instantiate(footprintL, hit.point + offset, reflected) as GameObject;
						feet.transform.Rotate(0, ry, 0, Space.World);
						
						rightLeft = true;
						
							audio.clip = clip;
							audio.volume = 0.3f;
							audio.Play ();
					}
					
					lastPrint = Time.time;
					
					// Each print lives decayRate seconds.
					Destroy(feet, decayRate);
				}
			}
		}
			
	}		
}
