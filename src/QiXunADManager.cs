// QiXunADManager 是 AlneNorADManager 的旧名字（调用的成员完全一样），指向同一个类
global using QiXunADManager = AlneNorADManager;
