/*
 * Common base of the step parameter classes, fixing their integer parameter type to int.
 */
using System;
using System.Xml.Serialization;

namespace ActController2.Calveto
{
    /// <summary>
    /// 【直線推力】ステップデータの基底クラス
    /// </summary>
    [Serializable]
    public class StepBase : IntStep<int>
    {
        public StepBase()
        {
        }
    }
}
