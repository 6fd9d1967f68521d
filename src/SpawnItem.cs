using UnityEngine;

/// <summary>
/// A pooled item that a level lays on the field.
/// </summary>
public abstract class SpawnItem : PoolInstance {

	protected abstract float Extent { get; }
}
