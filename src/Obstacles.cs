using UnityEngine;

/// <summary>
/// Marks a level obstacle: the editor catalogues it as one and the car's wheel meshes ignore it.
/// </summary>
public class Obstacles : MainObjects {
}
