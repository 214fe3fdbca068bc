using UnityEngine;

/// <summary>
/// Makes a Particle System automatically turn itself off once it is finished dispersing its current particles.
/// Intended to be used when using Particle System with object pool.
/// </summary>
public class AutoDisableParticleSystem : MonoBehaviour
{
	ParticleSystem ps;

    void Start()
	{
		if (!ps)
			ps = GetComponent<ParticleSystem>();
    }


    void OnEnable()
    {
	}

	
	void TurnOff()
	{
	}


	void Update()
	{
		if(!ps.IsAlive())
        {
			gameObject.SetActive(false);
		}
	}
}
