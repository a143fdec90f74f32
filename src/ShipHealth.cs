using UnityEngine;

public class ShipHealth : MonoBehaviour {
	
	public int maxHealth;
	[HideInInspector] public int currentHealth;
	
	//Particle F/X
	public float maxEmission;
	public ParticleEmitter particles;
	
	// Use this for initialization
	void Start ()
	{
		// Health starts at max, so the first hit gives zero or low smoke.
		this.currentHealth = this.maxHealth;
	}
	
	public void RecordHit (int damage)
	{
		this.currentHealth-=damage;
		//Particle F/X
		particles.emit = true;
		
		//We need to invert the health and convert it into a float in order to get correct values.
		float normalizedHealth = 1 - (float)this.currentHealth/this.maxHealth;
		
		float emission = this.maxEmission * normalizedHealth;
		
		particles.minEmission = emission;
		particles.maxEmission = emission;
	}
}
