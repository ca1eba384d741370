/*
 * Holds the chat script as three parallel lists that share one index per exchange.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dialogue : ScriptableObject
{

    public List<string> girlWords = new List<string>();
    public List<string> wrongAnswers = new List<string>();
    public List<string> rightAnswers = new List<string>();

}
