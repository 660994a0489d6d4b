/*
 * Spawns the chosen character's 3D model on the character select screen, runs it from a start spot
 * to this object's position, and releases old models through the file loading system.
 * InstanceCharacter records the wanted character and costume, subscribes to the static
 * CharacterInstanced event and asks the file loading manager to spawn. CharacterInstanced either
 * keeps the result or, if the wanted character changed during the load, releases it and requests
 * again. Update moves the model while Running and switches to Idle on arrival. previousCharacter
 * keeps the old model on screen until the new one exists.
 */
using UnityEngine;

public class CharacterSelectCharacterSpawner : SRMonoBehaviour
{
    /// <summary>
    /// None means no model; Spawning waits on a load; Running moves the model toward this
    /// transform; Idle means it has arrived.
    /// </summary>
    public enum CharacterSpawnerState
    {
        None,
        Spawning,
        Running,
        Idle
    }

    [SerializeField] public Transform CharacterInitalSpot = null;
    [SerializeField] public float CharacterRunSpeed = 0.0f;

    private string spawnCharacterOperationID = null;
    private GameObject spawnedCharacter = null;
    private GameObject previousCharacter = null;

    private int currentCharacterID;
    private int spawnedCharacterID = 0;
    private int currentCharacterCostume;
    /// <summary>
    /// Reset to 0 and -1 by Disable so a later request is not taken for a duplicate of a model that
    /// was released.
    /// </summary>
    private int spawnedCharacterCostume = -1;
    private bool randomCharacter;



    private CharacterSpawnerState currentState = CharacterSpawnerState.None;

    public void InstanceCharacter( int characterID, int costume, bool random )
    {
        this.currentCharacterID = characterID;
        this.currentCharacterCostume = costume;
        this.randomCharacter = random;

        if ( random )
        {
            Disable();
            return;
        }

        // Only one load runs at a time; the newer choice stays in the current fields and
        // CharacterInstanced requests it once the pending load completes.
        if ( currentState == CharacterSpawnerState.Spawning )
            return;

        if ( spawnedCharacterID == characterID && spawnedCharacterCostume == costume )
            return;

        spawnedCharacterID = characterID;
        spawnedCharacterCostume = costume;

        if ( previousCharacter != null )
        {
            stellarFileLoadingSystem.ReleaseGameObject( previousCharacter );
        }

        // The model now on screen is kept as previousCharacter until the new one arrives; any
        // older previous model was released just above.
        previousCharacter = spawnedCharacter;
        spawnedCharacter = null;

        // The operation ID is this object's name, so CharacterInstanced ignores completions for
        // spawners with other names.
        spawnCharacterOperationID = gameObject.name;

        Transform targetTransform = CharacterInitalSpot;
        // A character already on screen is replaced at the end spot instead of running in again
        // from the start spot.
        if ( currentState == CharacterSpawnerState.Running || currentState == CharacterSpawnerState.Idle )
        {
            targetTransform = transform;
        }

        currentState = CharacterSpawnerState.Spawning;
        FileLoadingManager.CharacterInstanced += CharacterInstanced;
        fileLoadingManager.SpawnBasicCharacter( spawnCharacterOperationID, characterID, costume, targetTransform );
    }

    private void CharacterInstanced( string operationID, GameObject characterGameObject, Animator characterAnimator )
    {
        if ( spawnCharacterOperationID != operationID )
            return;

        FileLoadingManager.CharacterInstanced -= CharacterInstanced;

        currentState = CharacterSpawnerState.Running;

        if ( currentCharacterID != spawnedCharacterID || currentCharacterCostume != spawnedCharacterCostume )
        {
            // Character changed while previous was still loading, readjust for needed character spawn
            stellarFileLoadingSystem.ReleaseGameObject( characterGameObject );
            // Runs the whole request again, including the random check; state is already Running,
            // so the new model spawns at this transform.
            InstanceCharacter( currentCharacterID, currentCharacterCostume, randomCharacter );
            return;
        }

        spawnedCharacter = characterGameObject;        

        if ( previousCharacter != null )
        {
            stellarFileLoadingSystem.ReleaseGameObject( previousCharacter );
            previousCharacter = null;
        }

        SkinnedMeshRenderer[] skins = spawnedCharacter.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach ( SkinnedMeshRenderer skin in skins )
        {
            skin.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        characterAnimator.SetTrigger( "Run" );
    }

    private void Update()
    {
        if ( currentState == CharacterSpawnerState.Running )
        {
            // Lerp by CharacterRunSpeed * deltaTime covers a share of the remaining gap each
            // frame, e.g. speed 5 at 0.02 s moves 10% of it, so the model slows as it nears.
            spawnedCharacter.transform.position = Vector3.Lerp( spawnedCharacter.transform.position, transform.position, CharacterRunSpeed * Time.deltaTime );

            // Within 0.01 units the model counts as arrived and Update stops moving it.
            if ( Vector3.Distance( spawnedCharacter.transform.position, transform.position ) < 0.01f )
            {
                currentState = CharacterSpawnerState.Idle;
            }
        }
    }

    public void Disable()
    {
        if ( previousCharacter != null )
        {
            stellarFileLoadingSystem.ReleaseGameObject( previousCharacter );
            previousCharacter = null;
        }

        if ( spawnedCharacter != null )
        {
            stellarFileLoadingSystem.ReleaseGameObject( spawnedCharacter );
            spawnedCharacter = null;
        }
        spawnedCharacterID = 0;
        spawnedCharacterCostume = -1;
        currentState = CharacterSpawnerState.None;
    }

    private void OnDestroy()
    {
        Disable();
    }
}
