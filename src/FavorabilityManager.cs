/*
 * Shows a plant's favorability event as a pooled sprite popup at another object's position, using
 * a sprite chosen by the event state's name and the plant's name looked up by id.
 */
using UnityEngine;

public class FavorabilityManager : MonoBehaviour
{
    public static FavorabilityManager instance;

    private void Awake()
    {
        // The first instance to wake becomes the shared instance; later ones are not assigned.
        if (FavorabilityManager.instance == null)
        {
            FavorabilityManager.instance = this;
        }
    }

    public void DisplayTheSpecifiedFavorabilityEvent(GameObject showPosition,int id,PlantFavorabilityState favorabilityEvent)
    {
        Sprite sprite= GetFavorabilitySpriteByID(id, favorabilityEvent);
        // Resources.Load yields null when no asset matches the path, so missing art shows nothing.
        if (sprite != null)
        {
          GameObject plantBehaviorDisplay= DynamicObjectPoolManager.Instance.GetFromPool(PoolType.PlantBehaviorDisplay);

          plantBehaviorDisplay.transform.position = showPosition.transform.position;
          plantBehaviorDisplay.GetComponent<PlantBehaviorDisplay>().init(sprite);

        }
    }
    public Sprite GetFavorabilitySpriteByID(int id,PlantFavorabilityState favorabilityEvent)
    {
        PlantStruct plantStruct = PlantStructManager.GetPlantStructById(id);
        return Resources.Load<Sprite>("Sprites/UI/PlantBehavior/" + favorabilityEvent.ToString() + "/" + plantStruct.plantName);
    }


}
