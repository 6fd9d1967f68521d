/*
 * Single-instance pool of Block objects: a duplicate logs a warning and destroys itself before the
 * pool's Awake runs. CreateBlock takes a pooled block, parents it under inSpawnObj and gives its
 * Image a random sprite from blockSprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlockFactory : Pool<Block>
{

    public Transform blocksRoot;
    public List<Sprite> blockSprite;
    static BlockFactory instance;
    public Transform inSpawnObj;
    public static BlockFactory Instance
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
            BlockFactory.instance = this;
        }
        else
        {
            Debug.LogWarning( "A singleton can only be instantiated once!" );
            Destroy( gameObject );
            return;
        }
        base.Awake();
    }

    public Block CreateBlock()
    {
        Block block = CreatePoolInstance();
        // The int overload of Random.Range excludes the maximum, so the index runs 0 to Count-1.
        int randomIndex = Random.Range(0, blockSprite.Count);
        block.transform.SetParent(inSpawnObj, false);
        block.transform.GetComponent<Image>().sprite = blockSprite[randomIndex];
        return block;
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
