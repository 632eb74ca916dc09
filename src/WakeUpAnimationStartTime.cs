using UnityEngine;

// This script give the animators random start positions according to its frame count.
public class WakeUpAnimationStartTime : MonoBehaviour
{
    Animator animator;
    bool animatorHasSpeedParam;
    public bool UseRandomStartTime = true;
    [Range(0,1)]
    public float ManualStartTime01;
    public float AnimationSpeed = 1f;

    /// <summary>
    /// Requires an Animator on the same object or a parent, because its parameters are read here.
    /// </summary>
    void Awake()
    {
        // find the animator component attached to the same game object or a parent
        animator = GetComponentInParent<Animator>();
        animatorHasSpeedParam = false;
        foreach (AnimatorControllerParameter p in animator.parameters)
        {
            if (p.name == "Speed")
            {
                animatorHasSpeedParam = true;
                break;
            }
        }
    }

    public void SetTimeForCurrentClip(float percent, float pSpeed, int layer=0)
    {
        // Uses an Animator on this object or a parent when none is cached.
        if (animator == null)
            animator = GetComponentInParent<Animator>();

        AnimatorClipInfo[] clipInfo = animator.GetCurrentAnimatorClipInfo(layer);
        if (clipInfo.Length > 0)
        {
            // Only the first clip playing on the layer is used.
            AnimationClip clip = clipInfo[0].clip;

            // Speed is set only when the controller declares it, so controllers without it still
            // work.
            if (animatorHasSpeedParam)
                animator.SetFloat("Speed", pSpeed);


            // hack to solve "child does not exist error" for bone scripts being destroyed at loads like VertexGoAwayScript player_chest (rot).
            try
            {
                animator.Play(clip.name, layer, percent);
            }
            catch 
            {
                
            }
            
        }
    }

    void Start()
    {
        float lStartTime = ManualStartTime01;
        // A random value from 0 to 1 replaces ManualStartTime01 when random start is on.
        if (UseRandomStartTime)
            lStartTime = UnityEngine.Random.Range(0.0f, 1.0f);

        SetTimeForCurrentClip(lStartTime, AnimationSpeed);
    }

    void Update()
    {

    }
    
}
