using UnityEngine;


public class ParticleSystemManager : MonoBehaviour {

	public uint seed;
	public int warm;

	private ParticleSystem _system;


	public ParticleSystemManager() : base()
	{}


	// Awake before scene is updated
	void Awake ()
	{
		_system = GetComponent<ParticleSystem>();
		/* change the seed */
		_system.randomSeed=seed;
		if (seed==0 && warm==0) {
			warm=Random.Range(1024,65536);
		}
	}
	void Start ()
	{
		/* warm the whole thing */
		_system.Clear();
		_system.Simulate(warm);
		_system.Play();
	}

}
