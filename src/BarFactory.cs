/*
 * Pool of Bar objects kept as one instance: a duplicate logs a warning and destroys itself before
 * the pool's Awake runs, and CreateBar parents each pooled bar under inSpawnObj, keeping its local
 * transform.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarFactory : Pool<Bar> {
    public Transform barsRoot;

    static BarFactory instance;
    public Transform inSpawnObj;
    public static BarFactory Instance
    {
        get 
        {
            return instance; 
        }
    }

    protected override void Awake()
    {
        if ( instance == null )
        {
            BarFactory.instance = this;
        }
        else
        {
            Debug.LogWarning( "A singleton can only be instantiated once!" );
            Destroy( gameObject );
            return;
        }
        base.Awake();
    }

    public Bar CreateBar()
    {
        Bar bar = CreatePoolInstance();
        bar.transform.SetParent(inSpawnObj, false);
        return bar;
    }

    /// <summary>
    /// Clears the static reference only when this is the registered instance.
    /// </summary>
    private void OnDestroy()
    {
        if ( instance == this )
        {
            instance = null;
        }
    }
}
