// Stand-in for the Fluid behaviour-tree library's trees (CleverCrow.Fluid.BTs.Trees), written from the game's calls.
using System;
using System.Collections.Generic;
using CleverCrow.Fluid.BTs.Tasks;
using UnityEngine;

namespace CleverCrow.Fluid.BTs.Trees
{
    // The root tries its children in order until one does not fail; once it finishes it starts over at the next tick.
    public class BehaviorTree
    {
        public readonly TaskComposite Root = new TaskComposite("Root", TaskStatus.Failure);

        public BehaviorTree(GameObject owner)
        {
            Owner = owner;
        }

        private BehaviorTree() { }   // the empty tree the serializer makes for a [SerializeField] field

        public GameObject Owner { get; }
        public string Name { get; set; }

        public TaskStatus Tick() => Root.Update();

        public void Reset() => Root.Reset();
    }

    public class BehaviorTreeBuilder
    {
        private readonly BehaviorTree tree;
        private readonly Stack<TaskComposite> open = new Stack<TaskComposite>();

        public BehaviorTreeBuilder(GameObject owner)
        {
            tree = new BehaviorTree(owner);
            open.Push(tree.Root);
        }

        public BehaviorTreeBuilder Name(string name)
        {
            tree.Name = name;
            return this;
        }

        private BehaviorTreeBuilder Add(TaskBase task)
        {
            open.Peek().Children.Add(task);
            return this;
        }

        private BehaviorTreeBuilder Open(TaskComposite composite)
        {
            Add(composite);
            open.Push(composite);
            return this;
        }

        public BehaviorTreeBuilder Sequence(string name = "Sequence") => Open(new TaskComposite(name, TaskStatus.Success));
        public BehaviorTreeBuilder Selector(string name = "Selector") => Open(new TaskComposite(name, TaskStatus.Failure));
        public BehaviorTreeBuilder SelectorRandom(string name = "Selector Random") => Open(new TaskComposite(name, TaskStatus.Failure, true));

        public BehaviorTreeBuilder Condition(string name, Func<bool> check) => Add(new ConditionGeneric(name, check));
        public BehaviorTreeBuilder Condition(Func<bool> check) => Condition("Condition", check);
        public BehaviorTreeBuilder Do(string name, Func<TaskStatus> action) => Add(new ActionGeneric(name, action));
        public BehaviorTreeBuilder Do(Func<TaskStatus> action) => Do("Action", action);

        public BehaviorTreeBuilder RandomChance(string name, int chance, int outOf, int seed = 0) =>
            Add(new Tasks.RandomChance(name, chance, outOf, seed));
        public BehaviorTreeBuilder RandomChance(int chance, int outOf, int seed = 0) => RandomChance("Random Chance", chance, outOf, seed);

        public BehaviorTreeBuilder End()
        {
            if (open.Count > 1) open.Pop();
            return this;
        }

        public BehaviorTree Build() => tree;
    }
}
