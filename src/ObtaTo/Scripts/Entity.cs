/*
 * Contract for objects that keep a string state and expose one method per behavior, such as
 * patrol, follow or flee.
 */
using UnityEngine;

namespace ObtaTo.Scripts
{
    public interface Entity
    {
        public string getState();
        public void setState(string s);

        public void action();
        public void wait();
        public void patrol();
        public void follow();
        public void use();
        public void attack();
        public void flee();
    }
}
