global using Project.Framework;
global using Project.Framework.Runtime;
