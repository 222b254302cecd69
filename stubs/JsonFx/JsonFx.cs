// Stand-in for JsonFx: APP.cs imports JsonFx.Json and calls nothing of it, and no registry serves JsonFx.
namespace JsonFx.Json { }
