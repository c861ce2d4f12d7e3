using UnityEngine;

/// <summary>
/// Draws a green grid on the XZ plane from the local origin, only while the object is selected.
/// </summary>
[ExecuteInEditMode]
/// <summary>
/// 格线辅助显示工具
/// </summary>
public class GizmosGrid : MonoBehaviour
{
    public float size_grid = 2f;				//单格的grid size
    public int count_width = 9;					//grid 横向个数  
    public int count_lenght = 9;				//grid 纵向个数 

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;

        //画横向线
        for (int i = 0; i < count_width + 1; i++)
        {
            // Loop runs count_width+1 times so both border lines are drawn; lines run along X for
            // count_lenght cells.
            Gizmos.DrawLine(new Vector3(0, 0, i * size_grid), new Vector3(count_lenght * size_grid, 0, i * size_grid));
        }
        //画竖向线
        for (int j = 0; j < count_lenght + 1; j++)
        {
            Gizmos.DrawLine(new Vector3(j * size_grid, 0, 0), new Vector3(j * size_grid, 0, count_width * size_grid));
        }
        // Unit cube marks the world origin, not the object's position.
        Gizmos.DrawCube(Vector3.zero, new Vector3(1, 1, 1));
    }
}
