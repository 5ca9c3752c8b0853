/*
 * Holds data only: a souvenir count and a list of CardClass entries, with no behavior of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class EtablitEchoppeScript : MonoBehaviour
{
    public int howManySouvenirToBuy;
    public List<CardClass> shoppingList;
}
