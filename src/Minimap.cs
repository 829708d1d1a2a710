/*
 * Draws the level map as a texture once per level, and in each LateUpdate places a player pin and
 * one pin per LevelContainer child on it. Enemy pins are pooled: surplus pins are deactivated into
 * enemyPinsPool and reused before any new pin is instantiated. A world position becomes a map cell
 * through Map.TransformPosition and is then scaled to the map image's rect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class Minimap : MonoBehaviour
{
    public Color groundColor, wallsColor;

    public Image mapTexture;
    public Image playerPin;

    public Image enemyPinPrefab;
    private List<Image> enemyPins;
    private List<Image> enemyPinsPool;

    private void Awake()
    {
        enemyPins = new List<Image>();
        enemyPinsPool = new List<Image>();
    }

    public void SetMapTexture()
    {
        Map map = LevelManager.Instance.mapGenerator.Map;
        // The texture has one pixel per map cell.
        Texture2D texture = new Texture2D(map.width, map.height);

        foreach (Coord c in map)
        {
            // Texture rows count from the bottom, so y is flipped: with a height of 50, cell row 0
            // goes to pixel row 49. Cells where map[c] is true get the wall colour.
            texture.SetPixel(c.x, map.height - c.y - 1, map[c] ? wallsColor : groundColor);
        }

        texture.Apply();
        mapTexture.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2());
    }

    private void LateUpdate()
    {
        if (Player.Instance == null || Player.Instance.champion == null)
            return;

        Champion champion = Player.Instance.champion;

        Map map = LevelManager.Instance.mapGenerator.Map;

        int enemyCount = LevelManager.Instance.LevelContainer.transform.childCount;

        // The pin count follows the child count, which includes the boss and dead children not yet
        // destroyed.
        while (enemyPins.Count < enemyCount)
        {
            if (enemyPinsPool.Count > 0)
            {
                Image pin = enemyPinsPool[0];
                enemyPins.Add(pin);

                enemyPinsPool.RemoveAt(0);
                
                pin.gameObject.SetActive(true);
            }
            else
            {
                var pin = Instantiate(enemyPinPrefab, transform);
                pin.gameObject.SetActive(true);
                enemyPins.Add(pin);
            }
        }

        while (enemyPins.Count > enemyCount)
        {
            Image pin = enemyPins[0];
            enemyPins.RemoveAt(0);

            enemyPinsPool.Add(pin);
            
            pin.gameObject.SetActive(false);
        }

        if (map == null || champion == null)
            return;

        playerPin.transform.localPosition = PositionToCanvasLocalPosition(map, champion.transform.position);

        // Pin i follows child i, so pins are matched to children by index.
        for (int i = 0; i < enemyCount; i++)
        {
            Transform enemy = LevelManager.Instance.LevelContainer.transform.GetChild(i);
            enemyPins[i].transform.localPosition = PositionToCanvasLocalPosition(map, enemy.position);
        }
    }

    private Vector3 PositionToCanvasLocalPosition(Map map, Vector3 position)
    {
        Coord m = map.TransformPosition(position);

        float xNorm = m.x * 1f / map.width;
        float yNorm = m.y * 1f / map.height;

        Rect rect = mapTexture.rectTransform.rect;
        float width = rect.width;
        float height = rect.height;

        // With a rect 200 wide and a cell a quarter of the way across, x becomes 50 - 200 = -150,
        // so x spans -width to 0 while y spans height to 0.
        return new Vector3(width * xNorm - width, height - height * yNorm, 0);
    }
}
