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
        public readonly TaskComposite Root = new TaskComposite(TaskStatus.Failure);

        internal BehaviorTree() { }   // made by the builder; the serializer makes an empty one for a [SerializeField] field

        public TaskStatus Tick() => Root.Update();
    }

    public class BehaviorTreeBuilder
    {
        private readonly BehaviorTree tree = new BehaviorTree();
        private readonly Stack<TaskComposite> open = new Stack<TaskComposite>();

        // Names (of the owner and of the nodes) are taken as the library does but not kept.
        public BehaviorTreeBuilder(GameObject owner)
        {
            open.Push(tree.Root);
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

        public BehaviorTreeBuilder Sequence(string name) => Open(new TaskComposite(TaskStatus.Success));
        public BehaviorTreeBuilder Selector(string name) => Open(new TaskComposite(TaskStatus.Failure));
        public BehaviorTreeBuilder SelectorRandom(string name) => Open(new TaskComposite(TaskStatus.Failure, true));

        public BehaviorTreeBuilder Condition(string name, Func<bool> check) =>
            Add(new ActionGeneric(() => check() ? TaskStatus.Success : TaskStatus.Failure));
        public BehaviorTreeBuilder Do(string name, Func<TaskStatus> action) => Add(new ActionGeneric(action));

        public BehaviorTreeBuilder RandomChance(int chance, int outOf, int seed) => Add(new Tasks.RandomChance(chance, outOf, seed));

        public BehaviorTreeBuilder End()
        {
            if (open.Count > 1) open.Pop();
            return this;
        }

        public BehaviorTree Build() => tree;
    }
}
