// Stand-in for the Fluid behaviour-tree library's tasks (CleverCrow.Fluid.BTs.Tasks), written from the game's calls.
using System;
using System.Collections.Generic;

namespace CleverCrow.Fluid.BTs.Tasks
{
    public enum TaskStatus
    {
        Success,
        Failure,
        Continue
    }

    public abstract class TaskBase
    {
        public abstract TaskStatus Update();
        public virtual void Reset() { }
    }

    // Runs its children in order (a random order when shuffled), moving on while they return `advanceOn`.
    // A child that returns Continue is resumed directly at the next update.
    public class TaskComposite : TaskBase
    {
        public readonly List<TaskBase> Children = new List<TaskBase>();
        private readonly TaskStatus advanceOn;
        private readonly bool shuffle;
        private int[] order;
        private int index;
        private bool started;

        public TaskComposite(TaskStatus advanceOn, bool shuffle = false)
        {
            this.advanceOn = advanceOn;
            this.shuffle = shuffle;
        }

        public override TaskStatus Update()
        {
            if (!started)
            {
                started = true;
                index = 0;
                order = new int[Children.Count];
                for (int i = 0; i < order.Length; i++) order[i] = i;
                if (shuffle)
                {
                    for (int i = order.Length - 1; i > 0; i--)
                    {
                        int j = UnityEngine.Random.Range(0, i + 1);
                        (order[i], order[j]) = (order[j], order[i]);
                    }
                }
            }
            while (index < order.Length)
            {
                TaskStatus status = Children[order[index]].Update();
                if (status == TaskStatus.Continue) return status;
                if (status != advanceOn)
                {
                    Reset();
                    return status;
                }
                index++;
            }
            Reset();
            return advanceOn;
        }

        public override void Reset()
        {
            started = false;
            index = 0;
            foreach (TaskBase child in Children) child.Reset();
        }
    }

    public class ActionGeneric : TaskBase
    {
        private readonly Func<TaskStatus> action;

        public ActionGeneric(Func<TaskStatus> action)
        {
            this.action = action;
        }

        public override TaskStatus Update() => action();
    }

    // Succeeds when a draw in [0, outOf) is below chance; seed 0 draws from UnityEngine.Random.
    public class RandomChance : TaskBase
    {
        private readonly int chance;
        private readonly int outOf;
        private readonly System.Random random;

        public RandomChance(int chance, int outOf, int seed)
        {
            this.chance = chance;
            this.outOf = outOf;
            if (seed != 0) random = new System.Random(seed);
        }

        public override TaskStatus Update()
        {
            int draw = random != null ? random.Next(Math.Max(outOf, 0)) : UnityEngine.Random.Range(0, outOf);
            return draw < chance ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
