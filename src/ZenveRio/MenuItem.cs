/*
 * Plain data holder pairing an item name and cost with a UI Image type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenveRio
{
    public class MenuItem
    {
        public string Name;
        public int cost;
        public Image.Type type;
        public MenuItem(string name, int cost, Image.Type type){
            Name = name;
            this.cost = cost;
            this.type = type;
        }
    }
}
