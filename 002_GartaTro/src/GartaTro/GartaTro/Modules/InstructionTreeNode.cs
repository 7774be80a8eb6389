/*
 * Builds a linked tree from a nested list of Instruction objects and lets callers walk it.
 * Populate takes the instruction whose Order equals GlobalConstants.StartInstructionOrder as the
 * head, then chains instructions with consecutive orders as right siblings. Each node's
 * constructor builds its loop, true, false and traceability bodies the same way, so one call to
 * PopulateTreeNodeFromInstructions builds the whole tree. Nodes in a child chain get Parent set to
 * the owning node and HeadNode set to the first node of their chain. The static RootHeadNode is
 * the default start for FindNodeByInstructionName, so a search without a start node only sees the
 * most recently built tree.
 */
using GartaTro.Extensions;
using System;
using System.Collections.Generic;

namespace GartaTro.Modules
{
    public class InstructionTreeNode
    {
        public Instruction InstructionData { get; set; }
        /// <summary>
        /// This is the first node of the chain built from LoopInstructions. The three child links
        /// below work the same way for the traceability, true and false lists, and each is null
        /// when its list yields no nodes.
        /// </summary>
        public InstructionTreeNode LoopChildNode { get; private set; }
        public InstructionTreeNode TraceabilityChildNode { get; private set; }
        public InstructionTreeNode TrueChildNode { get; private set; }
        public InstructionTreeNode FalseChildNode { get; private set; }
        /// <summary>
        /// This is the sibling whose Order is one higher than this node's, or null at the end of a
        /// chain.
        /// </summary>
        public InstructionTreeNode RightNode { get; private set; }
        /// <summary>
        /// This is the instruction whose body contains this node, not the previous sibling. It is
        /// null for nodes in the top-level chain.
        /// </summary>
        public InstructionTreeNode Parent { get; private set; }
        /// <summary>
        /// Populate sets this on every node of each chain it builds. A node constructed directly
        /// keeps null here.
        /// </summary>
        public InstructionTreeNode HeadNode { get; private set; }
        /// <summary>
        /// This is static, so all nodes share it. It caches the node found by GetTreeRootNode until
        /// PopulateTreeNodeFromInstructions clears it.
        /// </summary>
        public static InstructionTreeNode RootHeadNode { get; private set; }
        public int Order { get; private set; }
        /// <summary>
        /// Level counts Parent hops, so all siblings share a level. For example, a node in a loop
        /// body that sits inside a traceability body has Level 2.
        /// </summary>
        public int Level
        {
            get
            {
                if (Parent == null)
                {
                    return 0;
                }
                return Parent.Level + 1;
            }
        }
        public bool IsRoot { get { return Parent == null; } }
        public bool HasNext { get { return RightNode != null; } }
        public Instruction GetNextInstruction { get { return RightNode?.InstructionData; } }
        /// <summary>
        /// The constructor builds this node and, through Populate, every child chain beneath it. A
        /// null instruction gives a node with Order 0 and no children.
        /// </summary>
        public InstructionTreeNode(Instruction instruction)
        {
            if (instruction != null)
            {
                InstructionData = instruction;
                InstructionData.InstructionLog.InstructionLogId = instruction.InstructionName;
                Order = instruction.Order;
                if (!instruction.LoopInstructions.IsNullOrEmpty())
                {
                    // Loop descendants at every depth are flagged before their nodes are built.
                    SetChildIsInsideLoop(instruction.LoopInstructions);
                    instruction.InstructionLog.LoopedInstructions = new List<List<InstructionLogModel>>();
                    LoopChildNode = Populate(instruction.LoopInstructions);
                    SetParentToAllChildNode(LoopChildNode, this);
                }

                if (!instruction.TrueConditionInstructions.IsNullOrEmpty())
                {
                    TrueChildNode = Populate(instruction.TrueConditionInstructions);
                    SetParentToAllChildNode(TrueChildNode, this);
                }

                if (!instruction.FalseConditionInstructions.IsNullOrEmpty())
                {
                    FalseChildNode = Populate(instruction.FalseConditionInstructions);
                    SetParentToAllChildNode(FalseChildNode, this);
                }

                if (!instruction.TraceabilityInstructions.IsNullOrEmpty())
                {
                    // The direct traceability children are flagged before the chain is built.
                    // SetParentToAllChildNode then copies the head's flag across that chain.
                    instruction.TraceabilityInstructions.ForEach(x => x.IsTraceable = true);
                    instruction.InstructionLog.TracableInstructions = new List<InstructionLogModel>();
                    TraceabilityChildNode = Populate(instruction.TraceabilityInstructions);
                    SetParentToAllChildNode(TraceabilityChildNode, this);
                }
            }
        }

        /// <summary>
        /// Marks each instruction in the list and, recursively, everything under its true, false,
        /// loop and traceability lists. A null list is skipped through the null-conditional call.
        /// </summary>
        private void SetChildIsInsideLoop(List<Instruction> instructions)
        {
            instructions?.ForEach(child =>
            {
                child.IsInsideLoop = true;
                SetChildIsInsideLoop(child.TrueConditionInstructions);
                SetChildIsInsideLoop(child.FalseConditionInstructions);
                SetChildIsInsideLoop(child.LoopInstructions);
                SetChildIsInsideLoop(child.TraceabilityInstructions);
            });
        }

        /// <summary>
        /// Walks the right-sibling chain from childNode and gives each node the same Parent. Deeper
        /// chains already got their Parent links when their own nodes were constructed.
        /// </summary>
        private void SetParentToAllChildNode(InstructionTreeNode childNode, InstructionTreeNode parentNode)
        {
            for(var nextNode = childNode; nextNode != null; nextNode = nextNode.RightNode)
            {
                nextNode.Parent = parentNode;
                if (parentNode?.InstructionData?.IsInsideLoop == true)
                {
                    // This only raises the flag: a sibling becomes true when the parent is inside
                    // a loop and is otherwise left as it was.
                    nextNode.InstructionData.IsInsideLoop = parentNode?.InstructionData?.IsInsideLoop == true;
                }
                // Every sibling takes the head's IsTraceable value. A chain whose head is false is
                // therefore set to false throughout.
                nextNode.InstructionData.IsTraceable = childNode?.InstructionData?.IsTraceable == true;
            }
        }

        /// <summary>
        /// A null node is ignored, so this never clears an existing right link.
        /// </summary>
        public void AddRightSibling(InstructionTreeNode node)
        {
            if (node != null)
            {
                RightNode = node;
            }
        }

        /// <summary>
        /// Returns null for a null or empty list, or when no instruction has the start order.
        /// </summary>
        private static InstructionTreeNode Populate(List<Instruction> instructions)
        {
            if (instructions == null || instructions?.Count == 0)
            {
                return null;
            }

            // Find returns the first match, so when start orders are duplicated only the first one
            // becomes the head.
            var head = instructions.Find(x => x.Order == GlobalConstants.StartInstructionOrder);

            if(head == null)
            {
                return null;
            }

            var headNode = new InstructionTreeNode(head);
            headNode.HeadNode = headNode;

            // Populate works on a copy, so removing matched instructions leaves the caller's list
            // unchanged.
            List<Instruction> tempInstructions = new List<Instruction>(instructions);

            tempInstructions.Remove(head);

            // As an example, with orders S, S+1, S+2 and S+4, where S is the start order, the
            // chain is S, S+1, S+2. The instruction at S+4 is never reached.
            var nextNode = AddNextSiblingNode(tempInstructions, head.Order + 1);
            if (nextNode != null)
            {
                headNode.AddRightSibling(nextNode);
            }

            // Set Head Node for Right siblings
            for (InstructionTreeNode nextSibling = headNode; nextSibling != null; nextSibling = nextSibling.RightNode)
            {
                // headNode.HeadNode was set to headNode just above, so every node in the chain
                // ends up pointing at the chain's first node.
                nextSibling.HeadNode = headNode.HeadNode;
            }

            return headNode;
        }

        public static InstructionTreeNode PopulateTreeNodeFromInstructions(List<Instruction> instructions)
        {
            // Clearing the cache first makes GetTreeRootNode resolve the root from the new tree
            // instead of returning the previous tree's root.
            RootHeadNode = null;
            var instructionTreeNode = Populate(instructions);
            instructionTreeNode.GetTreeRootNode(instructionTreeNode);
            return instructionTreeNode;
        }

        /// <summary>
        /// Climbs from each chain's head to its Parent until it reaches a head that has no Parent
        /// and is its own head. It then returns the node passed in at that step.
        /// </summary>
        private InstructionTreeNode FindRootNode(InstructionTreeNode node)
        {
            InstructionTreeNode head = node?.HeadNode;
            if (head != null && head.Parent == null && head.HeadNode == head)
            {
                return node;
            }
            return FindRootNode(head.Parent);
        }

        /// <summary>
        /// When a root is already cached, this returns it and ignores node. Otherwise it finds the
        /// root from node and caches it.
        /// </summary>
        public InstructionTreeNode GetTreeRootNode(InstructionTreeNode node)
        {
            if(RootHeadNode != null)
            {
                return RootHeadNode;
            }
            RootHeadNode = FindRootNode(node);
            return RootHeadNode;
        }

        /// <summary>
        /// Recursively chains the instructions at nextOrder, nextOrder+1 and so on, and stops at
        /// the first order with no match.
        /// </summary>
        private static InstructionTreeNode AddNextSiblingNode(List<Instruction> instructions, int nextOrder)
        {
            Instruction nextInstruction = instructions?.Find(x => x.Order == nextOrder);
            if (nextInstruction != null)
            {
                // Removing the match shrinks the list that later orders search, which is
                // Populate's copy.
                instructions.Remove(nextInstruction);
                var nextNode = new InstructionTreeNode(nextInstruction);
                nextNode.AddRightSibling(AddNextSiblingNode(instructions, nextOrder + 1));
                return nextNode;
            }
            return null;
        }

       
        /// <summary>
        /// Searches depth-first by exact, case-sensitive name. It checks the node itself, then its
        /// loop, true, false and traceability chains, then its right siblings, and the first match
        /// wins. Without searchNode it starts at RootHeadNode, and it returns null when that is
        /// unset or nothing matches.
        /// </summary>
        public InstructionTreeNode FindNodeByInstructionName(string key, InstructionTreeNode searchNode = null)
        {
            searchNode = searchNode ?? RootHeadNode;
            InstructionTreeNode result = null;
            if (searchNode != null)
            {
                if (searchNode.InstructionData.InstructionName.Equals(key))
                {
                    result = searchNode;
                }

                if (result == null && searchNode.LoopChildNode != null)
                {
                    result = FindNodeByInstructionName(key, searchNode.LoopChildNode);
                }

                if (result == null && searchNode.TrueChildNode != null)
                {
                    result = FindNodeByInstructionName(key, searchNode.TrueChildNode);
                }

                if (result == null && searchNode.FalseChildNode != null)
                {
                    result = FindNodeByInstructionName(key, searchNode.FalseChildNode);
                }

                if (result == null && searchNode.TraceabilityChildNode != null)
                {
                    result = FindNodeByInstructionName(key, searchNode.TraceabilityChildNode);
                }

                if (result == null && searchNode.RightNode != null)
                {
                    result = FindNodeByInstructionName(key, searchNode.RightNode);
                }
            }
            return result;
        }
      
        /// <summary>
        /// Climbs Parent links until it finds a node whose Parent is a Loop or Traceability
        /// instruction, and returns that node's HeadNode, the first instruction of that body. If
        /// branches are passed through on the way up. The result is null for a node outside any
        /// loop or traceability body.
        /// </summary>
        public InstructionTreeNode FindNearestHead(InstructionTreeNode currentNode)
        { 
            // Go to Parent Head node, not the immediate parent
            if (currentNode == null)
            {
                return currentNode;
            }

            if (currentNode.Parent != null && currentNode.Parent.InstructionData.InstructionTypeID == (int)InstructionTypeID.Loop)
            {
                return currentNode.HeadNode;
            }

            if (currentNode.Parent != null && currentNode.Parent.InstructionData.InstructionTypeID == (int)InstructionTypeID.Traceability)
            {
                return currentNode.HeadNode;
            }

            return FindNearestHead(currentNode.Parent);
        }

        /// <summary>
        /// Returns the right sibling, or else repeats the search from the Parent. For example, the
        /// last node of an If's true branch yields the instruction after the If, and the last
        /// top-level node yields null.
        /// </summary>
        public InstructionTreeNode GetNearestRightNode(InstructionTreeNode node)
        {
            if (node == null)
            {
                return null;
            }
            if (node.HasNext == false)
            {
                return GetNearestRightNode(node.Parent);
            }
            return node.RightNode;
        }
    }
}
