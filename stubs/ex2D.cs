// Stand-in for the ex2D sprite kit: the sprite component the scripts place; it draws nothing.
using UnityEngine;

public class exSprite : MonoBehaviour {}
