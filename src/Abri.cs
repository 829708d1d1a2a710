/*
 * Dragon skill that scatters three or four pickups around a given position. Each pickup is placed
 * at a random offset from that position, redrawn while the map cell there reads true. It then
 * becomes either a shelter that is destroyed after 7.5 seconds or a health pickup that stays.
 */
using Gameplay.Skills;
using UnityEngine;

public class Abri : Gameplay.Skills.Skill
{


    public GameObject abriPrefab;

    public GameObject healthPrefab;

    /// <summary>
    /// Player use does nothing and reports failure; only the AI path spawns anything.
    /// </summary>
    protected override bool Launch(Entity source)
    {
        return false;
    }

    protected override bool LaunchIA(Entity source, Vector3 dragonPos)
    {
        int nbAbris = Random.Range(3, 5); // nombre d'abris entre 3 et 4
        
        for (int i = 0; i < nbAbris; i++)
        {
            // Random.Range with ints excludes its upper bound, so each axis offset is 5 to 14
            // units with a random sign. For example, 8 with a minus sign puts x eight units below
            // the centre.
            float destx = dragonPos.x + Random.Range(5, 15) * (Random.value > 0.5 ? 1 : -1);
            float destz = dragonPos.z + Random.Range(5, 15) * (Random.value > 0.5 ? 1 : -1);
        
            Coord newPosition = LevelManager.Instance.mapGenerator.Map.TransformPosition(new Vector3(destx, 1,destz));
            while (LevelManager.Instance.mapGenerator.Map[newPosition]) // calcul de la position en randomisant les coords
            {
                destx = dragonPos.x + Random.Range(5, 15) * (Random.value > 0.5 ? 1 : -1);
                destz = dragonPos.z + Random.Range(5, 15) * (Random.value > 0.5 ? 1 : -1);
                newPosition = LevelManager.Instance.mapGenerator.Map.TransformPosition(new Vector3(destx, 1,destz));
            }
            GameObject newInstance;
            if (Random.Range(0, 100) < 70f) // 30% de chance de spawn un health au lieu d'un abri
            {
                newInstance = Instantiate(abriPrefab);
                Destroy(newInstance, 7.5f);
            }
            else
            {
                newInstance = Instantiate(healthPrefab);
            }
            // Placed at height 2.5, while the map test used height 1.
            newInstance.transform.position = new Vector3(destx, 2.5f, destz);
        }
        return true;
    }
}
