/*
 * Contract for treasure-box handling: sending a card to the server and accepting an array of
 * items.
 */
using UnityEngine;

public interface IOpenTresureBox  
{
    void SendCardToServer();

    void GetItems(Item[] itemArr);

}
