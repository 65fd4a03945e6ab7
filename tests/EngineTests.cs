/*
 * Tests the business rule engine. BusinessRulePolicyEngine is expected to run each policy in turn.
 * Each policy builds its steps and passes each one to DoExecutePolicy. A step that throws goes to
 * DoErrorPolicy while the remaining steps still run, and AfterDo follows the steps. A step answers
 * its condition through an executor made by CreateConditionExecutor, and ConditionGroupLogicParse
 * joins condition rows into an expression string.
 */
using System;
using System.Collections.Generic;
using Kingdee.BOS.IBPM.Condition;
using Kingdee.BOS.IBPM.Engine;
using Kingdee.BOS.IBPM.Model.Designer;
using Kingdee.BOS.Orm;
using Kingdee.BOS.Workflow.Enumeration;
using Xunit;

namespace Kingdee.BOS.IBPM.Tests
{
    public class EngineTests
    {
        /// <summary>
        /// Condition executor whose answer is fixed when it is built. ParseCondition ignores the
        /// context and the action entry.
        /// </summary>
        private class FixedCondition : AbstractConditionExecutor
        {
            private readonly bool _result;

            public FixedCondition(OperateOption context, bool result) : base(context, new ActionEntryModel())
            {
                _result = result;
            }

            public override bool ParseCondition() { return _result; }
        }

        /// <summary>
        /// The step's name picks its behaviour. "throws" throws from Execute, and any other name is
        /// logged when it runs. Only "holds" gets a condition that holds. ExecutorsMade counts the
        /// calls to CreateConditionExecutor.
        /// </summary>
        private class Step : AbstractStepAction<FixedCondition>
        {
            private readonly List<string> _log;
            private readonly string _name;
            public int ExecutorsMade;

            public Step(List<string> log, string name) : base(new OperateOption(), new ActionEntryModel())
            {
                _log = log;
                _name = name;
            }

            public override FixedCondition CreateConditionExecutor()
            {
                ExecutorsMade++;
                return new FixedCondition(OperateContext, _name == "holds");
            }

            protected override void Execute()
            {
                if (_name == "throws")
                {
                    throw new InvalidOperationException("boom");
                }
                _log.Add(_name);
            }
        }

        private class Policy : AbstractBusinessRulePolicy
        {
            private readonly List<string> _log;
            private readonly IStepAction[] _steps;

            public Policy(List<string> log, params string[] steps) : base(new OperateOption(), new ActionModel())
            {
                _log = log;
                // Array.ConvertAll throws on a null array, so a null steps array is kept as null.
                // This lets BuildSteps return null for the no-steps test.
                _steps = steps == null ? null : Array.ConvertAll(steps, s => (IStepAction)new Step(log, s));
            }

            protected override IStepAction[] BuildSteps() { return _steps; }
            /// <summary>
            /// step.Do() must let an exception from Execute reach the policy, so that DoErrorPolicy
            /// receives it with the message "boom".
            /// </summary>
            protected override void DoExecutePolicy(IStepAction step) { step.Do(); }
            protected override void DoErrorPolicy(IStepAction step, Exception ex) { _log.Add("error " + ex.Message); }
            protected override void AfterDo() { _log.Add("after"); }
        }

        [Fact]
        public void Engine_RunsEachPolicysStepsInOrder_AndAStepErrorGoesToDoErrorPolicy()
        {
            List<string> log = new List<string>();

            new BusinessRulePolicyEngine(new IBusinessRulePolicy[] { new Policy(log, "a", "throws", "b"), new Policy(log, "c") }).Do();

            // Trace: the first policy logs "a", reports the throwing step as "error boom", still
            // runs "b", and logs "after". The second policy then logs "c" and "after".
            Assert.Equal(new[] { "a", "error boom", "b", "after", "c", "after" }, log);
        }

        [Fact]
        public void Engine_APolicyWithNoSteps_EndsBeforeAfterDo()
        {
            List<string> log = new List<string>();

            new BusinessRulePolicyEngine(new IBusinessRulePolicy[] { new Policy(log, null) }).Do();

            // A policy whose BuildSteps returns null must stop before AfterDo, so not even "after"
            // is logged.
            Assert.Empty(log);
        }

        [Fact]
        public void StepParseCondition_AnswersThroughTheExecutor_MadeOnce()
        {
            Step holds = new Step(new List<string>(), "holds");
            Step fails = new Step(new List<string>(), "fails");

            Assert.True(holds.ParseCondition());
            Assert.True(holds.ParseCondition());
            Assert.False(fails.ParseCondition());
            // Two ParseCondition calls on the same step make only one executor, so the step is
            // expected to keep the executor it made first.
            Assert.Equal(1, holds.ExecutorsMade);
        }

        [Fact]
        public void ConditionGroupLogicParse_JoinsRowsWithBracketsAndLogic()
        {
            ConditionGroupLogicParse parse = new ConditionGroupLogicParse(new[]
            {
                new ConditionGroupRow { LeftBracket = "(", ConditionResult = true, Logic = ConditionLogic.C_Or },
                new ConditionGroupRow { ConditionResult = false, RightBracket = ")" },
                new ConditionGroupRow { ConditionResult = true, Logic = ConditionLogic.C_Or }
            });

            parse.Parse();

            // Trace: the first row gives "(True C_Or". The second row sets no Logic, so it carries
            // C_And, the enum's default value, and gives "False) C_And". The third row's C_Or is
            // not written, which leaves the two trailing spaces.
            Assert.Equal("(True C_Or False) C_And True  ", parse.Expression);
        }
    }
}
