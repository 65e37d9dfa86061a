/*
 * Stores a ball, tile and obstacle color, handed in once through the constructor.
 */
using UnityEngine;

public class ColorController : Object
{
    Color ballColor;
    Color TileColor;
    Color obstacleColor;
    public ColorController(Color bal , Color tile , Color obstacle)
    {
        ballColor = bal;
        TileColor = tile;
        obstacleColor = obstacle;
    }
}
