// The fluent model wizard writes this file.
