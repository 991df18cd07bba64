/*
 * Adds nothing to Nature, so it behaves exactly as that base class does.
 */
using UnityEngine;

public class IceStorm : Nature {
}
