/*
 * Pooled source of ball hit effects. The first instance is the shared Instance. Each CreateBallFx
 * call takes an effect from the pool, plays the attached sound and parents the effect under
 * blockFxsRoot.
 */
using UnityEngine;

public class BallFxFactory : Pool<BallFx> {
	
	public BallFx ballFxModel;
	public Transform blockFxsRoot;
	
	private static BallFxFactory instance;
	public static BallFxFactory Instance
	{
		get
		{
			return BallFxFactory.instance;
		}
	}
	
	override protected void Awake() {
		if (instance == null) {
			instance = this;
		} else {
			Debug.LogWarning("A singleton can only be instantiated once!"); 
			Destroy(this.gameObject);
			return;
		}
		
		// The pool's own Awake runs only for the kept instance, never for a duplicate that is
		// being destroyed.
		base.Awake();
	}
	
	public BallFx CreateBallFx() {
		BallFx ballfx = CreatePoolInstance();
        GetComponent<AudioSource>().Play();
		ballfx.transform.SetParent(blockFxsRoot,false);
		return ballfx;
	}
	
	void OnDestroy() {
		if (BallFxFactory.instance == this) {
			BallFxFactory.instance = null;
		}
	}
}
