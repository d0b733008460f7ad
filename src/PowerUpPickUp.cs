using UnityEngine;

/// <summary>
/// A pickup that grants a power-up (soda can, magnet); the effect lives in the subclass.
/// </summary>
public class PowerUpPickUp : RandomPickup
{
}
