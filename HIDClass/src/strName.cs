namespace HIDClass
{
    /// <summary>
    /// Serialized by field name, so renaming these fields breaks stored data.
    /// </summary>
    [System.SerializableAttribute()]
    ///模式命名类
    public class strName
    {
        public string mode1 = "";  //别这样赋值，只要有了声明
        public string mode2 = "";  //就有默认值：  "",当然
        public string mode3 = "";  //“=“ 后面可以赋给 "自己想要的值"(中括号里面表示是可选的)
    }
}
