/*
 * Names itself only; the Execute behaviour is inherited from OpcodeHandler.
 */
namespace App.Vm
{
    public class ThrowInstruction : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }
    }
}
