/*
 * Keeps a character's shadow under it and applies shadow notifications. Awake takes the first
 * child as the shadow, collects its renderers and, when CanChangeShadow is set, a nested run
 * shadow. Start finds BasicMovement under the top-level ancestor and records the shadow parent's
 * starting height. Each Update lowers the shadow by the character's height above the current
 * ground, with a separate path for an object named "Player", and hides it below 0.7 local height.
 * The other methods toggle the shadow, rescale the run shadow or tint the mesh renderers.
 */
using UnityEngine;

public class ShadowController : MonoBehaviour
{
    private GameObject shadow;
    private SkinnedMeshRenderer[] skinnedMeshRenderers;
    private MeshRenderer[] meshRenderers;
    const string tintColor = "_TintColor";
    private GameObject rootMonster;
    private BasicMovement basimovement;

    private GameObject runShadow;
    public bool CanChangeShadow;
    private float bornYlength;
    private Vector3 playerLocalPos;
    private float currentGroundLevel;
    Player PlayerScrpit;

    void Start()
    {
        rootMonster = gameObject;
        // Climbs to the topmost ancestor so the BasicMovement search covers the whole hierarchy,
        // not only this branch.
        while(rootMonster.transform.parent != null)
        {
            rootMonster = rootMonster.transform.parent.gameObject;
        }
        basimovement = rootMonster.transform.GetComponentInChildren<BasicMovement>();
        // Uses shadow, which Awake sets; Unity runs Awake before Start.
        bornYlength = shadow.transform.parent.localPosition.y;
        PlayerScrpit = Player.sharedPlayer();
    }

    void Awake()
    {


        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SHADOW_CONTROLLER);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SHADOW_CONVERT_RUN);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SHADOW_CONVERT_Idle);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SHADOW_ChangetoQUASAVIK);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SHADOW_GoOutQUASAVIK);
        shadow = gameObject.transform.GetChild(0).gameObject;
        if (CanChangeShadow)
        {
            runShadow = shadow.transform.GetChild(0).GetChild(0).gameObject;
        }
        skinnedMeshRenderers = shadow.GetComponentsInChildren<SkinnedMeshRenderer>();
        meshRenderers = shadow.GetComponentsInChildren<MeshRenderer>();
    }

    private void Update()
    {
        // Update does nothing until Start has fetched the shared player.
        if (PlayerScrpit == null) return;
        currentGroundLevel = basimovement.GetCurrentGroundLevel();
        playerLocalPos = basimovement.transform.localPosition;
        if (basimovement.gameObject.name != "Player")
        {
            // Non-player characters lift the shadow's parent by their own height, plus -1 + 0.2 =
            // -0.8, on top of the recorded starting height.
            shadow.transform.parent.localPosition = new Vector3(0, bornYlength + basimovement.transform.localPosition.y - 1 + 0.2f, 0);
        }
        if (basimovement.gameObject.name == "Player")
        {
            // The drop is the height above ground divided by the x scale of the player's fourth
            // child's first child; e.g. 2 units above ground with scale 2 gives y = -1.
            shadow.transform.localPosition = new Vector3(shadow.transform.localPosition.x, 0 - (playerLocalPos.y - currentGroundLevel) / PlayerScrpit.transform.GetChild(3).GetChild(0).localScale.x, shadow.transform.localPosition.z);
        }
        else
        {
            shadow.transform.localPosition = new Vector3(0, 0 - (playerLocalPos.y - currentGroundLevel), 0);


            // x follows the character and z follows the third child of the character's parent,
            // while y keeps the value just set.
            shadow.transform.position = new Vector3(basimovement.transform.position.x, shadow.transform.position.y, basimovement.transform.parent.GetChild(2).position.z);
        }

        // Example: local y 0.5 gives zero scale and hides the shadow; 0.7 or more restores full
        // scale.
        if (playerLocalPos.y < 0.7f)
        {
            shadow.transform.localScale = Vector3.zero;
        }
        else
        {
            shadow.transform.localScale = Vector3.one;
        }
    }

    public void PlayerShadowController()
    {
        // Each call flips the shadow's active state.
        if (!shadow.activeSelf)
        {
            shadow.SetActive(true);
        }
        else
        {
            shadow.SetActive(false);
        }
    }

    public void ChangeToRun()
    {
        // The run shadow is rescaled only while the shadow is active and CanChangeShadow is set,
        // since runShadow is assigned only in that case; run uses 0.7, this file's other modes 2.2
        // and 1.5.
        if (shadow.activeSelf)
        {
            if (CanChangeShadow)
            {
                runShadow.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
        }
    }
    public void ChangetoQUASAVIK()
    {
        if (shadow.activeSelf)
        {
            if (CanChangeShadow)
            {
                runShadow.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);
            }
        }
    }

    public void GoOutQUASAVIK()
    {
        // Black at alpha 50 out of 255, applied through the "_TintColor" shader property of the
        // mesh renderers only.
        Color color = new Color32(0, 0, 0, 50);
        for (int i = 0; i < meshRenderers.Length; ++i)
        {
            SetShadowColor(meshRenderers[i], tintColor, color);
        }
    }

  
    public void ChangeToIdle()
    {
        if (shadow.activeSelf)
        {
            if (CanChangeShadow)
            {
                runShadow.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
        }
    }
    public void SetShadowColor(MeshRenderer _meshRenderer, string _shaderPropertyName, Color _color)
    {
        if (_meshRenderer!= null)
        {
            // Renderer.materials returns per-renderer material instances, so the tint leaves the
            // shared material assets unchanged.
            foreach (Material mat in _meshRenderer.materials)
            {
                mat.SetColor(_shaderPropertyName, _color);
            }
        }
        else
        {
            Debug.LogError(_meshRenderer);
        }
    }
    public void SetShadowColor(SkinnedMeshRenderer _skinnedMeshRenderer, string _shaderPropertyName, Color _color)
    {
        if (_skinnedMeshRenderer != null)
        {
            foreach (Material mat in _skinnedMeshRenderer.materials)
            {
                mat.SetColor(_shaderPropertyName, _color);
            }
        }
        else
        {
            Debug.LogError(_skinnedMeshRenderer);
        }
    }
}
