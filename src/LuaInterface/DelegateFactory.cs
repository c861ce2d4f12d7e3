/*
 * Adapters that turn the Lua value at a stack position into a CLR object through
 * CodeGeneration.Instance. One wraps a Lua function as a delegate of a fixed type, the other wraps
 * a Lua table as an instance of a fixed class. The translator and target type are fixed in the
 * constructor and reused by every extractGenerated call.
 */
using System;

namespace LuaInterface
{
    internal class DelegateGenerator
    {
        private ObjectTranslator translator;
        private Type delegateType;

        public DelegateGenerator(ObjectTranslator translator, Type delegateType)
        {
            this.translator = translator;
            this.delegateType = delegateType;
        }

        public object extractGenerated(IntPtr luaState, int stackPos)
        {
            return CodeGeneration.Instance.GetDelegate(delegateType, translator.getFunction(luaState, stackPos));
        }
    }



    internal class ClassGenerator
    {
        private ObjectTranslator translator;
        private Type klass;

        public ClassGenerator(ObjectTranslator translator, Type klass)
        {
            this.translator = translator;
            this.klass = klass;
        }

        public object extractGenerated(IntPtr luaState, int stackPos)
        {
            return CodeGeneration.Instance.GetClassInstance(klass, translator.getTable(luaState, stackPos));
        }
    }
}
