/*
 * Drives a small behaviour tree tick by tick and checks its log. A selector reads `condition` to
 * choose between a three-step sequencer and the single action D. The sequencer's middle step, B,
 * starts an asynchronous wait. The asserts show four things: B's wait holds the tree until
 * `CompletedAsync`, the pass then resumes at B, the next pass reads the condition again, and
 * setting `Completed` stops every action.
 */
using System.Collections.Generic;
using SimpleBehaviourTrees;
using Xunit;

namespace VELVOTO.Tests
{
	public class BehaviourTreeTests
	{
		[Fact]
		public void SelectorPicksBranchAndSequencerWaitsOnAsyncStep()
		{
			var log = new List<string>();
			bool condition = true;
			BehaviourTreeInstance started = null;
			var root = new SelectorNode(i => new ExecutionResult(condition),
				new SequencerNode(
					new ActionNode(i => { log.Add("A"); return new ExecutionResult(true); }),
					new ActionNode(i =>
					{
						if (i.HasToStart())
						{
							i.WaitUntil(() => { started = i; log.Add("B start"); });
						}
						else if (i.HasToComplete())
						{
							log.Add("B done");
						}
						return new ExecutionResult(true);
					}),
					new ActionNode(i => { log.Add("C"); return new ExecutionResult(true); })),
				new ActionNode(i => { log.Add("D"); return new ExecutionResult(true); }));
			var tree = new BehaviourTreeInstance(root, null);

			// Three ticks while B waits log A and "B start" only once. So neither the finished
			// step A nor the waiting step B runs again before `CompletedAsync`.
			tree.ExecuteBehaviourTree();
			tree.ExecuteBehaviourTree();
			tree.ExecuteBehaviourTree();
			Assert.Equal(new[] { "A", "B start" }, log);
			Assert.Same(tree, started);

			tree.CompletedAsync();
			tree.ExecuteBehaviourTree();
			Assert.Equal(new[] { "A", "B start", "B done", "C" }, log);

			// The pass completed, so the next tick starts over and takes the other branch.
			condition = false;
			tree.ExecuteBehaviourTree();
			Assert.Equal(new[] { "A", "B start", "B done", "C", "D" }, log);

			// Once `Completed` is set, a tick runs no action even though the selector would pick D
			// again.
			tree.Completed = true;
			tree.ExecuteBehaviourTree();
			Assert.Equal(5, log.Count);
		}
	}
}
