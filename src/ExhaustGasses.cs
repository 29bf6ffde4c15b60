/*
 * Mirrors ChopperController's motorInput each frame and switches two emitter sets. Below speed 15,
 * input under 0.25 turns on normal exhaust and input above 0.25 turns on heavy exhaust. An input
 * of exactly 0.25 leaves both off.
 */
using UnityEngine;

[RequireComponent(typeof(ChopperController))]
public class ExhaustGasses : MonoBehaviour {
	
	private ChopperController chopperScript;

	public float motorInput;
	public ParticleEmitter[] normalExhaustGas;
	public ParticleEmitter[] heavyExhaustGas;
	
	
	void Start () {
		chopperScript = GetComponent<ChopperController>();
	}
	
	void Update () {
		motorInput = chopperScript.motorInput;
		
		// With the engine running, both arrays must be non-empty, or neither set of emitters is updated.
		if (chopperScript.engineRunning && normalExhaustGas.Length > 0 && heavyExhaustGas.Length > 0) {
			for (int index = 0; index < normalExhaustGas.Length; index++) {
				// Example: at speed 10 with input 0.1 only normal exhaust emits, and at speed 20
				// neither set emits.
				if ((rigidbody.velocity.magnitude < 15) && motorInput < 0.25f) {
					normalExhaustGas[index].emit = true;
				}
				else {
					normalExhaustGas[index].emit = false;
				}
			}
			
			for (int index = 0; index < heavyExhaustGas.Length; index++) {
				if ((rigidbody.velocity.magnitude < 15) && motorInput > 0.25f) {
					heavyExhaustGas[index].emit = true;
				}
				else {
					heavyExhaustGas[index].emit = false;
				}
			}
		}
		else {
			// With the engine off no exhaust is emitted.
			for (int index = 0; index < normalExhaustGas.Length; index++) {
				normalExhaustGas[index].emit = false;
			}
			for (int index = 0; index < heavyExhaustGas.Length; index++) {
				heavyExhaustGas[index].emit = false;
			}
		}
	}
}
