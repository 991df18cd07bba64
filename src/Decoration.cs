/*
 * Adds nothing to MainObjects, so only the inherited category and region apply.
 */
using UnityEngine;

public class Decoration : MainObjects {
}
