using UnityEngine;

/// <summary>
/// Size sprite to screen. Screen must have SpriteRenderer
/// and its shape must be square. If object isn't square, you
/// want to find another ways to fit it to screen.
/// Optimized to automatic adjust to all resolutions.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class Scaler : MonoBehaviour
{
    public bool KeepAspectRatio = true;

    /// <summary>
    /// If it is true, object will be recalculated
    /// its size every cadr to react to some world events
    /// </summary>
    public bool ExecuteOnUpdate = true;

    void Start()
    {
        Resize(KeepAspectRatio);
    }

    /// <summary>
    /// Runs at the physics rate, not once per rendered frame.
    /// </summary>
    private void FixedUpdate()
    {
        if (ExecuteOnUpdate)
            Resize(KeepAspectRatio);
    }

    /// <summary>
    /// Needs an orthographic main camera. A size of 5 on a 1080x1920 screen gives a 5.625 by 10
    /// world view.
    /// </summary>
    private void Resize(bool keepAspect = false)
    {

        SpriteRenderer _renderer = this.GetComponent<SpriteRenderer>();

        //Size must be normalized. We need only world size
        this.transform.localScale = new Vector3(1, 1, 1);

        float width = _renderer.sprite.bounds.size.x;
        float height = _renderer.sprite.bounds.size.y;

        //orthographicSize is the vertical size of the camera.
        float worldScreenHeight = (Camera.main.orthographicSize) * 2f;

        //Camera horizontal size depends on vertical size and screen aspect ratio
        float worldScreenWidth = (worldScreenHeight / Screen.height) * Screen.width;

        //resize object to fit into camera
        Vector3 scale = new Vector3(1, 1, 1);

        if (keepAspect)
        {
            Vector2 spriteAspectRatio = new Vector2((width / height), (height / width));

            // Uses the larger of the two fits so the sprite covers the whole view and overflows on
            // the other axis. A 2x2 sprite on a 10 by 5.625 view scales by 5 on both axes.
            if ((worldScreenWidth / width) > (worldScreenHeight / height))
            {
                scale.x = (worldScreenWidth / width);
                scale.y = scale.x * spriteAspectRatio.y;
            }
            else
            {
                scale.y = (worldScreenHeight / height);
                scale.x = scale.y * spriteAspectRatio.x;
            }
        }
        else
        {
            // Stretches each axis on its own, so the sprite fills the view exactly but may
            // distort.
            scale.x = (worldScreenWidth / width);
            scale.y = (worldScreenHeight / height);
        }


        this.transform.localScale = scale;
    }
}
