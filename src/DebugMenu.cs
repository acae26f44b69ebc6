using UnityEngine;

public class DebugMenu : Window
{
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

    public void Load()
    {
        _debugItems[0].DefaultValue = Player.Instance.CachedRigidbody2d.mass;
        _debugItems[1].DefaultValue = Player.Instance.CachedRigidbody2d.gravityScale;
        _debugItems[2].DefaultValue = Player.Instance.GetComponent<Collider2D>().sharedMaterial.friction;
        _debugItems[3].DefaultValue = Player.Instance.GetComponent<Collider2D>().sharedMaterial.bounciness;
        _debugItems[4].DefaultValue = Player.Instance.JumpForce;
        _debugItems[5].DefaultValue = Player.Instance.Torque;
        _debugItems[6].DefaultValue = GeneratorValues.RING_MIN_GAP_X;
        _debugItems[7].DefaultValue = GeneratorValues.RING_MAX_GAP_X;
        _debugItems[8].DefaultValue = GeneratorValues.VELOCITY_MIN;
        _debugItems[9].DefaultValue = GeneratorValues.VELOCITY_MAX;
        _debugItems[10].DefaultValue = GeneratorValues.VELOCITY_STEP;

		foreach (DebugItem item in _debugItems)
		{
            item.Fill();
		}
    }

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
            GameController.ClampVelocity();
            break;

        case EItem.GameplayVelocityMax:
            GeneratorValues.VELOCITY_MAX = value;
            GameController.ClampVelocity();
            break;

        case EItem.GameplayVelocityStep:
            GeneratorValues.VELOCITY_STEP = value;
            break;
        }
    }

    protected override void SetVisible(bool state)
    {
        base.SetVisible(state);
        _itemsRoot.gameObject.SetActive(state);
    }
}
