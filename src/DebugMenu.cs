/*
 * Debug window that shows tuning items for player physics and level-generation values, and writes
 * edits straight back into them. Load seeds each item's default from the live value and fills it.
 * SetValue routes an edited number to its target by EItem.
 */
using UnityEngine;

public class DebugMenu : Window
{
	/// <summary>
	/// The numeric value of each entry is used as the index into _debugItems, so the serialized
	/// array must follow this order.
	/// </summary>
	public enum EItem
	{
		PlayerMass,
		PlayerGravitationScale,
		PlayerFriction,
		PlayerBounciness,
		PlayerJumpForce,
		PlayerJumpTorque,
		RingGapMin,
		RingGapMax,
		GameplayVelocityMin,
		GameplayVelocityMax,
		GameplayVelocityStep
	}

	[SerializeField]
    private Transform _itemsRoot;
    [SerializeField]
    private DebugItem[] _debugItems;

    /// <summary>
    /// Must run after the Player singleton exists, because it reads the player's rigidbody,
    /// collider material, jump force and torque.
    /// </summary>
    public void Load()
    {
        _debugItems[(int)EItem.PlayerMass].DefaultValue = Player.Instance.CachedRigidbody2d.mass;
        _debugItems[(int)EItem.PlayerGravitationScale].DefaultValue = Player.Instance.CachedRigidbody2d.gravityScale;
        // Reads from the collider's shared physics material, which is an asset that other
        // colliders may also use.
        _debugItems[(int)EItem.PlayerFriction].DefaultValue = Player.Instance.GetComponent<Collider2D>().sharedMaterial.friction;
        _debugItems[(int)EItem.PlayerBounciness].DefaultValue = Player.Instance.GetComponent<Collider2D>().sharedMaterial.bounciness;
        _debugItems[(int)EItem.PlayerJumpForce].DefaultValue = Player.Instance.JumpForce;
        _debugItems[(int)EItem.PlayerJumpTorque].DefaultValue = Player.Instance.Torque;
        _debugItems[(int)EItem.RingGapMin].DefaultValue = GeneratorValues.RING_MIN_GAP_X;
        _debugItems[(int)EItem.RingGapMax].DefaultValue = GeneratorValues.RING_MAX_GAP_X;
        _debugItems[(int)EItem.GameplayVelocityMin].DefaultValue = GeneratorValues.VELOCITY_MIN;
        _debugItems[(int)EItem.GameplayVelocityMax].DefaultValue = GeneratorValues.VELOCITY_MAX;
        _debugItems[(int)EItem.GameplayVelocityStep].DefaultValue = GeneratorValues.VELOCITY_STEP;

		// Fill runs only after every default is assigned.
		foreach (DebugItem item in _debugItems)
		{
            item.Fill();
		}
    }

    /// <summary>
    /// Applies one edited value to its live target. Item values not listed here are ignored.
    /// </summary>
    public void SetValue(EItem item, float value)
    {
        switch (item)
        {
		case EItem.PlayerMass:
            Player.Instance.CachedRigidbody2d.mass = value;
            break;

        case EItem.PlayerGravitationScale:
            Player.Instance.CachedRigidbody2d.gravityScale = value;
            break;

        case EItem.PlayerFriction:
            // Writing to sharedMaterial changes the material asset itself, so every collider using
            // it is affected.
            Player.Instance.GetComponent<Collider2D>().sharedMaterial.friction = value;
            break;

        case EItem.PlayerBounciness:
            Player.Instance.GetComponent<Collider2D>().sharedMaterial.bounciness = value;
            break;

        case EItem.PlayerJumpForce:
            Player.Instance.JumpForce = value;
            break;

        case EItem.PlayerJumpTorque:
            Player.Instance.Torque = value;
            break;

        case EItem.RingGapMin:
            GeneratorValues.RING_MIN_GAP_X = value;
            break;

        case EItem.RingGapMax:
            GeneratorValues.RING_MAX_GAP_X = value;
            break;

        case EItem.GameplayVelocityMin:
            GeneratorValues.VELOCITY_MIN = value;
            // Re-clamps the current gameplay velocity so it respects the newly edited bound at
            // once.
            GameController.ClampVelocity();
            break;

        case EItem.GameplayVelocityMax:
            GeneratorValues.VELOCITY_MAX = value;
            GameController.ClampVelocity();
            break;

        case EItem.GameplayVelocityStep:
            // The step is only read on the next velocity increase in GameController.OnHit, so no
            // clamp is needed here.
            GeneratorValues.VELOCITY_STEP = value;
            break;
        }
    }

    /// <summary>
    /// Shows or hides the item list together with the base window's close button.
    /// </summary>
    protected override void SetVisible(bool state)
    {
        base.SetVisible(state);
        _itemsRoot.gameObject.SetActive(state);
    }
}
