using System.Collections.Generic;

namespace App.Vm
{
    public enum ExecutionState
    {
        Continue,
        Suspended
    }

    /// <summary>
    /// The evaluation stack. Push keeps a StackValue as it is and wraps anything else, null
    /// included.
    /// </summary>
    public class EvalStack
    {
        private Stack<StackValue> _values = new Stack<StackValue>();

        public void Push(object value)
        {
            _values.Push(value as StackValue ?? new StackValue(value));
        }

        public StackValue Pop()
        {
            return _values.Pop();
        }

        public StackValue Peek()
        {
            return _values.Peek();
        }
    }

    /// <summary>
    /// One instruction: the handler that executes it, its operand and its flag bits.
    /// </summary>
    public class Instruction
    {
        public Instruction(OpcodeHandler handler, object operand, uint flags)
        {
            Handler = handler;
            Operand = operand as StackValue ?? new StackValue(operand);
            Flags = flags;
        }

        public OpcodeHandler Handler { get; private set; }
        public StackValue Operand { get; private set; }
        public uint Flags { get; private set; }
    }

    /// <summary>
    /// The address of an argument: Low is its index in VmContext.Arguments.
    /// </summary>
    public class IndexRange
    {
        public int Low;
        public int High;
    }

    /// <summary>
    /// The running method's argument values.
    /// </summary>
    public class ArgumentList : List<object>
    {
        public object GetAt(int index)
        {
            return this[index];
        }
    }

    /// <summary>
    /// The state of one run: the instructions, the stack, the arguments, the label table and the
    /// flags that CallFlagged and BranchIfTrue use.
    /// </summary>
    public class VmContext
    {
        public VmContext(List<Instruction> instructions)
        {
            Instructions = instructions;
            Stack = new EvalStack();
            Arguments = new ArgumentList();
            Labels = new Dictionary<int, int>();
        }

        public List<Instruction> Instructions { get; private set; }
        public EvalStack Stack { get; private set; }
        public ArgumentList Arguments { get; set; }
        /// <summary>
        /// Label number to instruction index.
        /// </summary>
        public Dictionary<int, int> Labels { get; private set; }
        public int Pc { get; set; }

        public bool IsHandled { get; set; }
        public bool IsFaulted { get; set; }
        public int Mark { get; set; }
        public int HandlerLabel { get; set; }
        public int Marker { get; set; }

        /// <summary>
        /// Throws KeyNotFoundException for a label that the table does not hold.
        /// </summary>
        public int ResolveLabel(int label)
        {
            return Labels[label];
        }

        /// <summary>
        /// Executes from Pc until an instruction reports Suspended or Pc leaves the list. Running
        /// again resumes at Pc.
        /// </summary>
        public ExecutionState Run()
        {
            ExecutionState state = ExecutionState.Continue;
            while (0 <= Pc && Pc < Instructions.Count)
            {
                Instruction instruction = Instructions[Pc];
                instruction.Handler.Execute(this, instruction, out state);
                if (state == ExecutionState.Suspended)
                {
                    break;
                }
            }
            return state;
        }
    }
}
