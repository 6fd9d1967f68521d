/*
 * Pooled source of ball items, reached through the static Instance. The first instance to wake is
 * kept and any later one destroys its game object. Created items are parented under inSpawnObj.
 */
using UnityEngine;
[AddComponentMenu("SnakeBalls/BallItemFactory")]
public class BallItemFactory : Pool<BallItem> {

	public Transform ballItemsRoot;

	private static BallItemFactory instance;
	public static BallItemFactory Instance
	{
		get
		{
			return BallItemFactory.instance;
		}
	}
    public Transform inSpawnObj;
    override protected void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogWarning("A singleton can only be instantiated once!");
            Destroy(this.gameObject);
            return;
        }

        base.Awake();
    }

	public BallItem CreateBallItem() {
		BallItem ballItem = CreatePoolInstance();
        
        // Passing false keeps the item's local transform values rather than its world placement.
        ballItem.transform.SetParent(inSpawnObj,false);
		return ballItem;
	}

	void OnDestroy() {
		// The reference is cleared only when it points here, so a destroyed duplicate leaves the
		// live instance in place.
		if (BallItemFactory.instance == this) {
			BallItemFactory.instance = null;
		}
	}
}
