public class HeiDongGaiLvWindow : WindowManagerBase { }
