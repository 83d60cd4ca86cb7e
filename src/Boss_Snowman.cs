/*
 * Empty behaviour; only its enabled flag is ever set or read.
 */
using UnityEngine;

public class Boss_Snowman : MonoBehaviour
{
}
