/*
 * Spawns character models and trails and loads character render sprites through the file loading
 * system, all asynchronously. Each request carries a caller-chosen operation ID, and the result
 * comes back through a static delegate with that ID, so callers can tell which reply belongs to
 * which request. An unknown character ID is answered at once with nulls. Otherwise the delegate
 * fires when the asset operation completes.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;

public class FileLoadingManager : SRMonoBehaviour
{
    public StellarFileLoadingSystem StellarSystem => StellarManager.Instance.FileLoadingSystem;

    /// <summary>
    /// The delegates are static, so every subscriber gets every result and must filter by operation
    /// ID.
    /// </summary>
    public static OnCharacterTrailInstanced CharacterTrailInstanced;
    public static OnCharacterInstanced CharacterInstanced;
    public static OnCharacterRenderLoaded CharacterRenderLoaded;

    public void SpawnBasicCharacter(string operationID, int characterID, int costume, Transform parent)
    {
        CharacterDetails details = stellarData.CharactersDetails.GetCharacterDetails(characterID);

        if (details == null)
        {
            // Unknown characters are reported at once with null objects, so callers waiting on
            // this ID still get an answer.
            CharacterInstanced?.Invoke(operationID, null, null);
            return;
        }

        // The costume index must be valid for the character's costume list, or the indexer throws
        // before anything loads.
        AssetReferenceGameObject charAsset = details.Costumes[costume].AssetReference;
        AsyncOperationHandle handle = StellarSystem.InstantiateGameObject(charAsset, parent, true, false);
        handle.Completed += (handle) => 
        {
            GameObject character = (GameObject)handle.Result; 
            // The Animator is read from the first child of the spawned object, and its controller
            // is replaced by the character's basic animator before listeners are told.
            Animator animator = character.transform.GetChild(0).GetComponent<Animator>();
            animator.runtimeAnimatorController = details.BasicAnimator;
            CharacterInstanced?.Invoke(operationID, character, animator);
        };
    }

    public void SpawnCharacterTrail(string operationID, AssetReferenceGameObject trailAsset, Transform parent)
    {
        AsyncOperationHandle handle = StellarSystem.InstantiateGameObject(trailAsset, parent, true, false);
        // The trail is passed on as spawned, with no further setup.
        handle.Completed += (handle) =>
        {
            GameObject trail = (GameObject)handle.Result;
            CharacterTrailInstanced?.Invoke(operationID, trail);
        };
    }

    public void LoadCharacterRenderSprite(string operationID, int characterID, int costume = 0)
    {
        CharacterDetails details = stellarData.CharactersDetails.GetCharacterDetails(characterID);

        if (details == null)
        {
            CharacterRenderLoaded?.Invoke(operationID, null);
            return;
        }

        // Only a valid costume index is allowed here too. The default of 0 picks the first
        // costume.
        CharacterCostumeData costumeData = details.Costumes[costume];

        AsyncOperationHandle handle = stellarFileLoadingSystem.LoadSprite(costumeData.RenderSprite);
        handle.Completed += (handle) =>
        {
            Sprite sprite = (Sprite)handle.Result;
            CharacterRenderLoaded?.Invoke(operationID, sprite);
        };
    }

    public delegate void OnCharacterInstanced(string operationID, GameObject gameObject, Animator characterAnimator);

    public delegate void OnCharacterTrailInstanced(string operationID, GameObject gameObject);

    public delegate void OnCharacterRenderLoaded(string operationID, Sprite sprite);
}
