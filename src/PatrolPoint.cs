using UnityEngine;


/* A marker whose position the zombie walks to. */
public class PatrolPoint : MonoBehaviour
{
}
