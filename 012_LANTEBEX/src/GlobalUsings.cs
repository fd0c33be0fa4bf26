// The files name CNGlobal, CNUpdateData, CNHTTPClient, CNDefFields and the list classes without a
// using of their namespaces.
global using LANTEBEX;
global using PowerEditor;
