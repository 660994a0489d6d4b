/*
 * Manages a character's super speed effects: a trail prefab spawned asynchronously and toggled
 * each frame, and a pool of ghost meshes baked from the character's skinned renderers. Initialize
 * builds the pool, PoolSize objects per renderer, and requests the trail prefab, which arrives
 * through the static CharacterTrailInstanced event matched by RootGameObject's name. Update
 * toggles the trail from HasSuperSpeed and save settings and fades active ghosts, while
 * UpdateCharacterDuplication places new ghosts at a timed rate, using the pool as a ring buffer.
 * Awake must run before Initialize, which sizes the pool from the cached renderer list.
 */
using System;
using UnityEngine;

public class SpeedRunnersCharacterTrailManager : SRMonoBehaviour
{
    [Header("Character Shader Trail ")]
    
    public string MainTextureString = "_MainTexture";
    public string AlphaReferenceString = "_Alpha";
    public string BaseColorReferenceString = "_BaseColor"; 
    public string LerpValueReferenceString = "_LerpValue"; 
    
    /// <summary>
    /// DuplicationSpeed scales the accumulator that must pass DuplicationRefreshRate,
    /// DuplicationFadeSpeed scales fading per second, and ZDuplicationDistance offsets ghosts along
    /// z.
    /// </summary>
    public float DuplicationRefreshRate = 0.3f;
    public float DuplicationSpeed = 3f; 
    public float DuplicationFadeSpeed = 3f;
    public float ZDuplicationDistance = 0.05f;
    
    [Header("Character Trail Renderer ")]
    
    public float FadeSpeed = 2f;
    public float MinDistance = 5f;
    public float AngleThreshold = 20f;
    public float TrailRendererOffset = 0.1f;

    /// <summary>
    /// Objects per renderer; e.g. PoolSize 5 with 3 renderers gives 15 ghosts.
    /// </summary>
    public int PoolSize = 5;
    public const string ColorMaterialParameterID = "_Color";
    public const string ColorBMaterialParameterID = "_ColorB";
    public const string ColorCMaterialParameterID = "_ColorC";
    public const string PowerMaterialParameterID = "_Power";

    public GameObject RootGameObject;
    public SpeedRunnersCharacterManager CharacterManager;
    /// <summary>
    /// Null until the spawned prefab arrives in OnCharacterTrailInstanced; Update does nothing
    /// before then.
    /// </summary>
    private SpeedRunnersCharacterTrail currentTrail;
    public float MaxTrailTime;
    public Material TrailMaterial;
    private SuperSpeedPreset currentPreset;
    /// <summary>
    /// Written by the character manager on every simulation update.
    /// </summary>
    public bool HasSuperSpeed = false;
    private bool isLocalTrail;

    [Serializable]
    public class TrailObject
    {
        public float FadeTimer;
        public GameObject GameObject;
        public MeshRenderer MeshRenderer;
        public MeshFilter MeshFilter;
    }

    private TrailObject[] trailPool = new TrailObject[0];

    /// <summary>
    /// Next pool slot to hand out; wraps to 0 after the last.
    /// </summary>
    private int poolIndex = 0;

    private MaterialPropertyBlock materialPropertyBlock;
    private GameEntityRenderer[] skinnedMeshRenderers;

    public void Awake()
    {
        // Cached here because Initialize sizes the pool from this list.
        skinnedMeshRenderers = CharacterManager.CharacterEntity.GetComponent<GameEntityManager>().RenderersManager.Objects;
    }

    /// <summary>
    /// Scaled time accumulated since the last ghost snapshot; reset to 0 when one is taken.
    /// </summary>
    private float duplicationRefreshRateCount = 0;
    
    private void Update()
    {
        if (currentTrail == null)
        {
            return;
        }
        
        // Created lazily and shared by every pooled renderer; UpdateCharacterDuplication reuses
        // this same block.
        if (materialPropertyBlock == null)
        {
            materialPropertyBlock = new MaterialPropertyBlock();
        }

        // The trail shows only with super speed and trails enabled in the save; for a non-local
        // character the opponents' trails setting must also be on.
        if (HasSuperSpeed && saveManager.Data.TrailsEnabled)
        {
            if (!isLocalTrail && !saveManager.Data.OpponentsTrailsEnabled)
            {
                currentTrail.Disable();
            }
            else
            {
                currentTrail.Enable();
            }
        }
        else
        {
            currentTrail.Disable();
        }

        // Fading runs for every active ghost each frame, even while the trail itself is disabled.
        for (int i = 0; i < trailPool.Length; i++)
        {
            var trailObject = trailPool[i];
            if (trailObject.GameObject.activeInHierarchy)
            {
                // FadeTimer starts at 1, so alpha falls with it while the lerp value rises from 0
                // to 1; at fade speed 3 a ghost lasts about a third of a second.
                trailObject.FadeTimer -= Time.deltaTime * DuplicationFadeSpeed;
                float lerpValue = 1 - trailObject.FadeTimer;
                var meshRenderer = trailObject.MeshRenderer;
                if (meshRenderer != null)
                {
                    meshRenderer.GetPropertyBlock(materialPropertyBlock);
                    materialPropertyBlock.SetFloat(AlphaReferenceString, trailObject.FadeTimer);
                    materialPropertyBlock.SetFloat(LerpValueReferenceString, lerpValue);
                    meshRenderer.SetPropertyBlock(materialPropertyBlock);
                }

                // A faded ghost is deactivated and its timer clamped to 0, which frees it for
                // GetPooledObject.
                if (trailObject.FadeTimer <= 0)
                {
                    trailObject.GameObject.SetActive(false);
                    trailObject.FadeTimer = 0;
                }
            }
        }
    }

    private void OnDestroy()
    {
        // Unsubscribes in case the trail prefab never arrived; removing a handler that is not
        // subscribed has no effect.
        FileLoadingManager.CharacterTrailInstanced -= OnCharacterTrailInstanced;
    }

    public void Initialize(SuperSpeedPreset superSpeedPreset, bool isLocal)
    {
        poolIndex = 0;
        // Each call rebuilds the pool from scratch under a new handler object, created without a
        // parent and named after the character.
        trailPool = new TrailObject[PoolSize * skinnedMeshRenderers.Length];
        isLocalTrail = isLocal;
        
        GameObject handlerObject = new GameObject();
        handlerObject.name = CharacterID.GetHashString(CharacterManager.Data.CharacterID).Value + "TrailHandler";

        for (int i = 0; i < PoolSize * skinnedMeshRenderers.Length; i++)
        {
            var newTrailObject = new TrailObject();
            
            GameObject go = new GameObject();
            go.transform.SetParent(handlerObject.transform);
            go.name = "CharacterTrail" + i;
            // Pool objects start inactive, which marks them as free.
            go.SetActive(false);
            
            newTrailObject.MeshRenderer = go.AddComponent<MeshRenderer>();
            newTrailObject.MeshRenderer.sharedMaterial = TrailMaterial;

            newTrailObject.MeshFilter = go.AddComponent<MeshFilter>();
            
            newTrailObject.GameObject = go;
            newTrailObject.FadeTimer = 0;
            
            trailPool[i] = newTrailObject;
        }

        this.currentPreset = superSpeedPreset;
        
        FileLoadingManager.CharacterTrailInstanced += OnCharacterTrailInstanced;
        // RootGameObject's name is the operation ID that OnCharacterTrailInstanced matches.
        fileLoadingManager.SpawnCharacterTrail(RootGameObject.name, superSpeedPreset.TrailPrefab, transform);
    }

    public TrailObject GetPooledObject()
    {
        // Slots are handed out in strict rotation; an object still fading is returned as is with
        // its current FadeTimer, and only an inactive one is reactivated at full strength 1.
        TrailObject pooledObject = trailPool[poolIndex];

        if (!pooledObject.GameObject.activeInHierarchy)
        {
            pooledObject.GameObject.SetActive(true);
            pooledObject.FadeTimer = 1;
        }
        
        poolIndex++;

        // e.g. with 15 slots, index 14 is followed by 0.
        if (poolIndex >= trailPool.Length)
        {
            poolIndex = 0;
        }

        return pooledObject;
    }
    
    public void UpdateCharacterDuplication()
    {
        // With DuplicationSpeed 3 and frames of about 0.0167 s, the accumulator gains 0.05 per
        // frame and passes 0.3 on the seventh, so roughly one snapshot every 0.12 s.
        duplicationRefreshRateCount += Time.deltaTime * DuplicationSpeed;

        if (duplicationRefreshRateCount > DuplicationRefreshRate)
        {
            duplicationRefreshRateCount = 0;
            if (skinnedMeshRenderers == null)
            {
                skinnedMeshRenderers = CharacterManager.CharacterEntity.GetComponent<GameEntityManager>().RenderersManager.Objects;
            }

            // Yaw is 90 times the last facing direction and the x scale follows the same value;
            // e.g. a facing of -1 gives yaw -90 and a mirrored x scale of -1.
            Quaternion rotation = Quaternion.Euler(transform.rotation.eulerAngles.x,
                90 * CharacterManager.CharacterEntity.GetComponent<GameEntityManager>().LastFacingDirection, transform.rotation.eulerAngles.z);
            Vector3 scale = new Vector3(CharacterManager.CharacterEntity.GetComponent<GameEntityManager>().LastFacingDirection, 1, 1);
            
            for (int i = 0; i < skinnedMeshRenderers.Length; i++)
            {
                // Only skinned renderers are snapshotted; destroyed, inactive or disabled ones are
                // skipped and use no pool slot.
                if (skinnedMeshRenderers[i].Target is SkinnedMeshRenderer renderer)
                {
                    if (renderer == null)
                    {
                        continue;
                    }

                    if (!renderer.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    
                    if (!renderer.enabled)
                    {
                        continue;
                    }

                    var pooledObject = GetPooledObject();
                    GameObject pooledGameObject = pooledObject.GameObject;
                    Vector3 position = transform.position;
                    // Ghosts sit at this manager's position shifted by ZDuplicationDistance, not
                    // at the source renderer's position.
                    position.z += ZDuplicationDistance;
                    pooledGameObject.transform.SetPositionAndRotation(position, rotation);
                    pooledGameObject.transform.localScale = scale;
                    
                    var pooledMeshRenderer = pooledObject.MeshRenderer;
                    var meshFilter = pooledObject.MeshFilter;
                    // Reading meshFilter.mesh gives each pool object its own mesh instance, so a
                    // bake overwrites only that ghost's snapshot.
                    renderer.BakeMesh(meshFilter.mesh, true);
                    meshFilter.mesh.RecalculateNormals();
                    meshFilter.mesh.RecalculateTangents();
                    // Alpha and lerp are set to full and the preset's duplication colors and power
                    // applied before the ghost begins fading.
                    pooledMeshRenderer.GetPropertyBlock(materialPropertyBlock);
                    materialPropertyBlock.SetFloat(AlphaReferenceString, 1);
                    materialPropertyBlock.SetFloat(LerpValueReferenceString, 1);
                    materialPropertyBlock.SetColor(ColorMaterialParameterID, currentPreset.DuplicationColor1);
                    materialPropertyBlock.SetColor(ColorBMaterialParameterID, currentPreset.DuplicationColor2);
                    materialPropertyBlock.SetColor(ColorCMaterialParameterID, currentPreset.DuplicationColor3);
                    materialPropertyBlock.SetFloat(PowerMaterialParameterID, currentPreset.DuplicationPower);

                    // The source's first material supplies the base color texture when it has a
                    // main texture; otherwise the block keeps whatever texture it read back.
                    if (renderer.sharedMaterials.Length > 0)
                    {
                        if (renderer.sharedMaterials[0].GetTexture(MainTextureString) != null)
                        {
                            materialPropertyBlock.SetTexture(BaseColorReferenceString,
                                renderer.sharedMaterials[0].GetTexture(MainTextureString)); 
                        }
                    }
                    
                    pooledMeshRenderer.SetPropertyBlock(materialPropertyBlock);
                }
            }
        }
    }

    public void OnCharacterTrailInstanced(string operationID, GameObject trailGameObject)
    {
        // Results for other operation IDs are ignored; the handler unsubscribes after taking its
        // own.
        if (operationID != RootGameObject.name) return;
        FileLoadingManager.CharacterTrailInstanced -= OnCharacterTrailInstanced;
        currentTrail = trailGameObject.GetComponent<SpeedRunnersCharacterTrail>();
    }
}
