/*
 * Creates an instance of any type that has a public parameterless constructor and returns it as
 * that type, through one generic static method.
 */
using System;

namespace CommsTest.Calveto
{
    // -------------------------------------------------------------------
    // コマンドクラスの生成
    // -------------------------------------------------------------------
    public class CreateCommand
    {
        //----------------------------------------------
        // 外部IF
        //----------------------------------------------
        public static T Construct<T>() where T : new() // 返り値型を柔軟に変更
        {
            // Activator runs T's parameterless constructor.
            return Activator.CreateInstance<T>(); // ファクトリメソッドを使用してインスタンスを生成
        }
    }
}
