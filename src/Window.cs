/*
 * Base window that places a close button at the top-right corner and shows or hides it. Close also
 * reopens the main GUI, and subclasses extend SetVisible to show more content.
 */
using UnityEngine;

public class Window : MonoBehaviour 
{
    [SerializeField]
    private Transform _closeButton;

	protected virtual void Start()
	{
		// HalfWorldSize is the top-right corner only while the camera is centred on the origin.
		_closeButton.position = MonoSingleton<MainCamera>.Instance.HalfWorldSize;
	}
	
    public void Open()
    {
        SetVisible(true);
    }

    public void Close()
    {
        SetVisible(false);
        // The main GUI always reopens after hiding, whatever opened this window.
        MonoSingleton<GUIController>.Instance.OpenMain();
    }

    private void OnCloseUp()
    {
        Close();
    }

    protected virtual void SetVisible(bool state)
    {
        _closeButton.gameObject.SetActive(state);
    }
}
