/*
 * A singleton burst of star sprites: Init builds count stars from a prefab and hides the object;
 * each Tween scatters them in a rough circle, shows the object and drives one value tween from
 * initialDist to targetDist that places every star along its own up direction, spins and fades it,
 * and hides the object on completion.
 */
using UnityEngine;

public class Stars : MonoSingleton<Stars>
{
    private const int STAR_PICTURE = 0;

    [SerializeField]
    private Transform _starPrefab;
    [SerializeField]
    private AnimSettings _animSettings;

    private Transform[] _stars;
    private SpriteRenderer[] _starsRenderers;
    private float _initialAlpha;

    public override void Init()
    {
        base.Init();

        // The prefab's child 0 must hold the SpriteRenderer; the first star's alpha becomes the
        // opacity each Reset restores, so count must be at least 1.
        _stars = new Transform[_animSettings.count];
        _starsRenderers = new SpriteRenderer[_animSettings.count];

        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i] = CreateStar();
            _starsRenderers[i] = _stars[i].GetChild(STAR_PICTURE).GetComponent<SpriteRenderer>();
        }

        _initialAlpha = _starsRenderers[0].color.a;
        gameObject.SetActive(false);
    }

    private Transform CreateStar()
    {
        Transform star = Instantiate(_starPrefab);
        star.parent = transform;

        return star;
    }

    private Vector2[] Arrange(Transform[] stars)
    {
        Vector2[] initialPositions = new Vector2[stars.Length];
        // Star i turns about z by i times a jittered base angle; with 5 stars the base is 72, so
        // star 2 lands at 144 plus or minus twice angleOffset.
        float angle = 360f / stars.Length;

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].rotation = Quaternion.Euler(Vector3.forward * Random.Range(angle - _animSettings.angleOffset, angle + _animSettings.angleOffset) * i);
            initialPositions[i] = stars[i].up * Random.Range(_animSettings.initialDist - _animSettings.distOffset, _animSettings.initialDist + _animSettings.distOffset);
        }

        return initialPositions;
    }

    private void Reset()
    {
        iTween.Stop(gameObject);

        Vector2[] initialPositions = Arrange(_stars);

        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i].localPosition = initialPositions[i];

            _starsRenderers[i].color = new Color(
                _starsRenderers[i].color.r, _starsRenderers[i].color.g, _starsRenderers[i].color.b,
                _initialAlpha);
        }
    }

    public void Tween()
    {
        Reset();
        gameObject.SetActive(true);

        // The tweened value is the distance itself; OnTween and OnTweenComplete are called by name
        // on this object.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", _animSettings.initialDist,
            "to", _animSettings.targetDist, 
            "time", _animSettings.time,
            "onupdate", "OnTween", 
            "onupdatetarget", gameObject,
            "oncomplete", "OnTweenComplete",
            "oncompletetarget", gameObject,
            "easetype", _animSettings.easeType
            ));
    }

    private void OnTween(float value)
    {
        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i].localPosition = _stars[i].up * value;
            _stars[i].GetChild(STAR_PICTURE).Rotate(Vector3.forward * _animSettings.torque);

            // Alpha
            float alpha = Mathf.InverseLerp(_animSettings.targetDist, _animSettings.initialDist, value);

            _starsRenderers[i].color = new Color(
                _starsRenderers[i].color.r, _starsRenderers[i].color.g, _starsRenderers[i].color.b,
                alpha);
        }
    }

    private void OnTweenComplete()
    {
        gameObject.SetActive(false);
    }

    [System.Serializable]
    private struct AnimSettings
    {
        public int count;

        public float time;

        public float initialDist;
        public float targetDist;

        public float distOffset;
        public float angleOffset;

        public float torque;

        public iTween.EaseType easeType;
    }
}
