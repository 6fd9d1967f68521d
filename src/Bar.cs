using UnityEngine;

/// <summary>
/// A wall; its BoxCollider does the work.
/// </summary>
public class Bar : PoolInstance {
}
