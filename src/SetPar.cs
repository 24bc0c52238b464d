/*
 * Turns particle emission on and off. SetStart sets this object's own system to intOldEmit and
 * each Par to its EmitRate, and SetEnd sets every rate to zero.
 */
using UnityEngine;

public class SetPar : MonoBehaviour {
	public ParticleSystem[] Par;
	public float[] EmitRate;
	public float intOldEmit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetStart(){
		GetComponent<ParticleSystem>().emissionRate = intOldEmit;
		for(int i=0;i<Par.Length;i++)
		{
			// EmitRate is read with Par's index, so it needs at least as many entries as Par.
			Par[i].emissionRate = (EmitRate[i]);
		}
	}
	public void SetEnd(){
		GetComponent<ParticleSystem>().emissionRate = 0;
		for(int i=0;i<Par.Length;i++)
		{
			Par[i].emissionRate = 0;
		}
	}
}
