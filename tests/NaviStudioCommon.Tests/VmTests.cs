/*
 * Checks the virtual machine in App.Vm by building short instruction lists, pushing inputs onto
 * the context stack or argument list, running the context, and asserting on the resulting stack
 * top, Pc, state flags or exception. Label numbers used as operands are mapped to instruction
 * indexes through context.Labels. A run ends with Pc one past the last instruction when nothing
 * branches away.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using App.Vm;
using Xunit;

namespace NaviStudioCommon.Tests
{
    public class VmTests
    {
        private static VmContext Context(params Instruction[] instructions)
        {
            // The params array is copied into a list, so each test owns its own instruction
            // sequence.
            return new VmContext(new List<Instruction>(instructions));
        }

        private static Instruction Op(OpcodeHandler handler, object operand = null, uint flags = 0)
        {
            return new Instruction(handler, operand, flags);
        }

        // Runs one handler on the given stack values and gives what it leaves on top.
        private static object RunOne(OpcodeHandler handler, object operand, uint flags, params object[] values)
        {
            VmContext context = Context(Op(handler, operand, flags));
            foreach (object value in values)
            {
                context.Stack.Push(value);
            }
            context.Run();
            // Stack entries are StackValue wrappers, so the raw value is read with GetValue.
            return context.Stack.Pop().GetValue();
        }

        [Fact]
        public void RunSubtractsAndSuspendsThenResumes()
        {
            // NewObject with operand 0 pushes argument 0 (12), and subtracting 5 gives 7 before
            // Suspend stops the run.
            VmContext context = Context(
                Op(new NewObject(), 0), Op(new PushInstruction(), 5), Op(new SubtractOperation()), Op(new Suspend()),
                Op(new PushInstruction(), "after"));
            context.Arguments.Add(12);

            Assert.Equal(ExecutionState.Suspended, context.Run());
            // Pc is already past Suspend, so the second Run resumes at the push of "after" rather
            // than suspending again.
            Assert.Equal(4, context.Pc);
            Assert.Equal(7, context.Stack.Pop().GetValue());

            Assert.Equal(ExecutionState.Continue, context.Run());
            Assert.Equal("after", context.Stack.Pop().GetValue());
        }

        [Fact]
        public void InvokeMethodCallsWithAnArgumentAddressAndWritesItBack()
        {
            int token = typeof(NaviStudioErrorMessage).GetMethod("GetErrorMessageID").MetadataToken;
            // Flag 1 on NewObject makes the argument go in by address, which is why InvokeMethod
            // can write back to it.
            VmContext context = Context(Op(new NewObject(), 0, 1), Op(new InvokeMethod(), token));
            context.Arguments.Add(0x6101F374);

            context.Run();

            Assert.Equal("Protocol2_txt#41", context.Stack.Pop().GetValue());
            // After the call the argument is read back as a uint, not as the int that was added.
            Assert.Equal(0x6101F374u, context.Arguments.GetAt(0));

            // An instance method is called on the value beneath its arguments.
            ArgumentList target = new ArgumentList { "value" };
            Assert.Equal("value", RunOne(new InvokeMethod(), typeof(ArgumentList).GetMethod("GetAt").MetadataToken, 0, target, 0));
        }

        [Fact]
        public void BranchesGoToTheInstructionOfTheLabel()
        {
            // The value 0 is false, so the branch goes to label 20 (index 3) and skips the first
            // "skipped". The call to label 21 lands on index 6, which is past the end and stops
            // the run.
            VmContext context = Context(
                Op(new PushInstruction(), 0), Op(new BranchIfFalseInstruction(), 20), Op(new PushInstruction(), "skipped"),
                Op(new PushInstruction(), "target"), Op(new CallInstruction(), 21), Op(new PushInstruction(), "skipped"));
            context.Labels[20] = 3;
            context.Labels[21] = 6;

            context.Run();

            Assert.Equal(6, context.Pc);
            Assert.Equal("target", context.Stack.Pop().GetValue());
        }

        // Runs one branch to label 20 (instruction 5) on the given values and gives the next Pc.
        private static int Branch(OpcodeHandler handler, params object[] values)
        {
            VmContext context = Context(Op(handler, 20));
            context.Labels[20] = 5;
            foreach (object value in values)
            {
                context.Stack.Push(value);
            }
            context.Run();
            return context.Pc;
        }

        [Fact]
        public void BranchesTestTheirCondition()
        {
            // A non-null value takes the branch to Pc 5, and null falls through to Pc 1.
            Assert.Equal(5, Branch(new BranchIfNotNullInstruction(), "x"));
            Assert.Equal(1, Branch(new BranchIfNotNullInstruction(), new object[] { null }));
            // In these expectations, two equal values fall through to Pc 1 and unequal values jump
            // to Pc 5.
            Assert.Equal(1, Branch(new BranchIfEqualInstruction(), true, true));
            Assert.Equal(5, Branch(new BranchIfEqualInstruction(), true, false));
        }

        [Fact]
        public void OpcodeWithoutExecuteStopsTheRun()
        {
            VmContext context = Context(Op(new PushInstruction(), 1), Op(new NopInstruction()));

            // Pc stays on the failing instruction, and the message carries the handler's type
            // name.
            NotSupportedException e = Assert.Throws<NotSupportedException>(() => context.Run());
            Assert.Contains("NopInstruction", e.Message);
            Assert.Equal(1, context.Pc);
        }

        [Fact]
        public void ComparisonsHandleNullsAndNaN()
        {
            Assert.Equal(1, RunOne(new CompareEqualInstruction(), null, 0, null, null));
            Assert.Equal(1, RunOne(new CompareEqualInstruction(), null, 0, "a", "a"));
            // The new string has the same text but is a distinct object, and the result is 0.
            // Equality here therefore compares strings by reference.
            Assert.Equal(0, RunOne(new CompareEqualInstruction(), null, 0, "a", new string('a', 1)));
            Assert.Equal(1, RunOne(new CompareEqualInstruction(), null, 0, (short)3, 3));
            // The null operand compares below 5.
            Assert.Equal(1, RunOne(new CompareLessThanInstruction(), null, 0, null, 5));
            Assert.Equal(0, RunOne(new CompareGreaterThanInstruction(), null, 0, 1.0, double.NaN));
            // Flag 4 turns an unordered comparison with NaN into a true result.
            Assert.Equal(1, RunOne(new CompareGreaterThanInstruction(), null, 4, 1.0, double.NaN));
            Assert.Equal(1, RunOne(new CompareLessThanInstruction(), null, 0, false, true));
        }

        [Fact]
        public void ConversionsFollowKindAndFlag4()
        {
            // 300 becomes 44 because only the low byte is kept (300 - 256). Flag 4 selects the
            // unsigned byte instead of sbyte.
            Assert.Equal((sbyte)44, RunOne(new ConvertInstruction(), 1, 0, 300));
            Assert.Equal((byte)44, RunOne(new ConvertInstruction(), 1, 4, 300));
            Assert.Equal(ushort.MaxValue, RunOne(new ConvertInstruction(), 6, 0, (short)-1));
            // Kind 11 leaves null on the stack.
            Assert.Null(RunOne(new ConvertInstruction(), 11, 0, 5));
            Assert.Equal(65.0, RunOne(new ConvertToDouble(), 0, 0, 'A'));
        }

        [Fact]
        public void UnlistedTypesThrowInsteadOfDroppingValues()
        {
            // "below" sits under the operand so that the test can show a bool, long or uint
            // operand raising an exception.
            Assert.Throws<InvalidOperationException>(() => RunOne(new ConvertToDouble(), 0, 0, "below", true));
            Assert.Throws<InvalidOperationException>(() => RunOne(new ShiftLeft(), null, 0, "below", 1, 5L));
            Assert.Throws<InvalidOperationException>(() => RunOne(new ShiftRight(), null, 0, "below", 1, 5u));
        }

        [Fact]
        public void SubtractFlag4GivesUnsignedAndFlag8Checks()
        {
            // With flag 4, 3 - 5 = -2 is read as unsigned: 65534 for short operands, and
            // uint.MaxValue for 1 - 2 on ints.
            Assert.Equal((ushort)65534, RunOne(new SubtractOperation(), null, 4, (short)3, 5));
            Assert.Equal(uint.MaxValue, RunOne(new SubtractOperation(), null, 4, 1, 2));
            Assert.Equal((short)-2, RunOne(new SubtractOperation(), null, 8, (short)3, 5));
            // Flag 12 combines 4 and 8, so the unsigned checked result of 3 - 5 overflows. With
            // flag 8 alone, int.MinValue - 1 overflows.
            Assert.Throws<OverflowException>(() => RunOne(new SubtractOperation(), null, 12, (short)3, 5));
            Assert.Throws<OverflowException>(() => RunOne(new SubtractOperation(), null, 8, int.MinValue, 1));
        }

        [Fact]
        public void SwitchJumpsOnlyForIndexesInTheTable()
        {
            Dictionary<int, StackValue> targets = new Dictionary<int, StackValue> { { 0, new StackValue(30) }, { 1, new StackValue(31) } };
            foreach (int index in new[] { 1, 2, -1 })
            {
                VmContext context = Context(Op(new PushInstruction(), index), Op(new SwitchInstruction(), targets));
                context.Labels[30] = 10;
                context.Labels[31] = 11;
                context.Run();
                // Only index 1 is in the table and jumps to label 31 (index 11). Index 2 and index
                // -1 both fall through to Pc 2.
                Assert.Equal(index == 1 ? 11 : 2, context.Pc);
            }
        }

        // CastOperation's index needs every type of the module, and the WPF ones do not load
        // under Mono, so only the token path runs here.
        [Fact]
        public void TypeTokensResolveInTheHandlersModule()
        {
            IndexRange range = new IndexRange();
            int token = typeof(IndexRange).MetadataToken;
            // TypeCheck leaves the object itself when it is of the token's type, and null
            // otherwise.
            Assert.Same(range, RunOne(new TypeCheckInstruction(), token, 0, range));
            Assert.Null(RunOne(new TypeCheckInstruction(), token, 0, "text"));
        }

        [Fact]
        public void FlagsRedirectCallFlaggedAndBranchIfTrue()
        {
            VmContext context = Context(Op(new CallFlagged(), 40));
            context.Labels[40] = 5;
            context.Labels[41] = 7;
            context.IsHandled = true;
            context.HandlerLabel = 41;
            context.Run();
            // When IsHandled is set and a HandlerLabel exists, the call records its own label in
            // Mark and goes to the handler's index 7.
            Assert.Equal(40, context.Mark);
            Assert.Equal(7, context.Pc);

            // With no HandlerLabel the run goes on to the next instruction.
            context = Context(Op(new CallFlagged(), 40));
            context.Labels[40] = 5;
            context.IsHandled = true;
            // The run is given a ten-second limit so that a loop without a HandlerLabel fails the
            // test instead of hanging it.
            Assert.True(Task.Run(() => context.Run()).Wait(10000));
            Assert.Equal(1, context.Pc);

            context = Context(Op(new PushInstruction(), 1), Op(new BranchIfTrue()));
            context.Labels[41] = 9;
            context.Marker = 41;
            context.IsFaulted = true;
            // With IsFaulted set, BranchIfTrue goes to the label held in Marker (41, index 9). It
            // also clears the flag and leaves the pushed 1 on the stack.
            context.Run();
            Assert.Equal(9, context.Pc);
            Assert.False(context.IsFaulted);
            Assert.Equal(1, context.Stack.Peek().GetValue());
        }
    }
}
