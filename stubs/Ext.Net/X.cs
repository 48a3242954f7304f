namespace Ext.Net { public static class X { } }
